using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>
	/// A save past the tutorials with the given key/value pairs, then the battle of a stage opened
	/// as SelectScene does (the chosen level and stage, then the Battle scene).
	/// </summary>
	static void ToBattle(int level, int stage, params string[] save)
	{
		Play.ToMainWith(new[] { "Helper", "6" }.Concat(save).ToArray());
		ParameterManager.nowLevelId = level;
		ParameterManager.nowStageId = stage;
		Application.LoadLevel("Battle");
		Play.Do("wait 0.1");
	}

	/// <summary>The next stamina point three minutes away, as the save holds the time.</summary>
	static string Later
	{
		get { DateTime t = DateTime.Now.AddMinutes(3); return t.Year + "," + t.Month + "," + t.Day + "," + t.Hour + "," + t.Minute + "," + t.Second; }
	}

	static string Saved(string key) { return Play.Saved(key); }

	/// <summary>The name of the first active object whose name starts so.</summary>
	static string Active(string prefix)
	{
		GameObject go = Host.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name.StartsWith(prefix));
		return go == null ? null : go.name;
	}

	static EnemyData Enemy(string name)
	{
		return Play.Find(name).GetComponent<EnemyData>();
	}

	/// <summary>The musketeer's shots hit the enemy until it falls.</summary>
	static void Kill(string enemy)
	{
		while (Enemy(enemy).healthPoint > 0) Assert.Equal("trigger\n", Play.Do("hit " + Active("Huoqiangshou_zidan") + " " + enemy));
	}

	/// <summary>Every enemy on screen (collider on) is shot down; the time goes on a second at a time.</summary>
	static void PlayOn(float seconds)
	{
		for (int i = 0; i < seconds && Host.sceneName == "Battle"; i++)
		{
			foreach (GameObject e in ParameterManager.enemyArray.ToArray())
				if (e.GetComponent<Collider2D>().enabled && Enemy(e.name).healthPoint > 0) Kill(e.name);
			Play.Do("wait 1");
		}
	}

	[Fact]
	public void FormationPlacesOrSwapsOwnedHeroesChoosesHousePetAndComboSavesThemAndStartChargesStamina()
	{
		ToBattle(0, 0, "_Role1", "1", "_House1", "1", "_Pet1", "1", "_SuperCombo0", "1");
		// Lianjinshi (owned) to the top; then Huoqiangshou to the top swaps her to the center.
		Play.Do("click HeroButton(Clone)/top#2");
		Assert.Equal(new[] { "Lianjinshi", "Huoqiangshou", "" }, new[] { ParameterManager.topHeroName, ParameterManager.centerHeroName, ParameterManager.bottomHeroName });
		Play.Do("click HeroButton(Clone)/top#1", "click HeroButton(Clone)/bottom#3", "wait 0.02");
		Assert.Equal(new[] { "Huoqiangshou", "Lianjinshi", "" }, new[] { ParameterManager.topHeroName, ParameterManager.centerHeroName, ParameterManager.bottomHeroName });
		Assert.Equal("Pos_Top\n  HuoqiangshouShow(Clone)\n", Play.Do("show Pos_Top"));
		Assert.Equal("Pos_Center\n  LianjinshiShow(Clone)\n", Play.Do("show Pos_Center"));

		// The second house and pet and the first combo are owned; the third house, first pet and second combo are not.
		Play.Do("click houseToggle", "click HouseButton(Clone)#2", "click HouseButton(Clone)#3");
		Assert.Equal(1, ParameterManager.houseID);
		Assert.Equal(1500, ParameterManager.playerHealth);
		Play.Do("click superComboToggle", "click SuperComboButton(Clone)#2", "click SuperComboButton(Clone)#1");
		Assert.Equal(SuperComboType.Shandian, ParameterManager.superComboType);
		Play.Do("click petToggle", "click PetButton(Clone)#1", "click PetButton(Clone)#2");
		Assert.Equal(1, ParameterManager.petID);
		Assert.Equal(2, ParameterManager.doubleGold);

		Play.Do("click gameStartButton", "wait 0.5");
		Assert.Equal(47, ParameterManager.physicalValue);
		Assert.Null(Play.Find("reformWindow"));
		Assert.NotNull(Play.Find("Diguoyaosai(Clone)/Huoqiangshou(Clone)"));
		Assert.NotNull(Play.Find("Diguoyaosai(Clone)/Lianjinshi(Clone)"));
		Assert.Empty(Host.Errors);
		Assert.Equal("47", Saved("PhysicalValue"));
		Play.ToMain(false);
		Assert.Equal(new[] { "Huoqiangshou", "Lianjinshi", "" }, new[] { ParameterManager.topHeroName, ParameterManager.centerHeroName, ParameterManager.bottomHeroName });
		Assert.Equal(new[] { 1, 1 }, new[] { ParameterManager.houseID, ParameterManager.petID });
		Assert.Equal(SuperComboType.Shandian, ParameterManager.superComboType);
	}

	[Fact]
	public void StartCostsThreeStaminaSixForStagesSixAndTwelveTenForEndlessNoneForGoldAndWarnsWhenShort()
	{
		foreach (int[] stage in new[] { new[] { 0, 0, 3 }, new[] { 0, 5, 6 }, new[] { 1, 11, 6 }, new[] { -1, -1, 10 }, new[] { -2, -2, 0 } })
		{
			ToBattle(stage[0], stage[1], "PhysicalValue", "20", "PhysicalTime", Later);
			Play.Do("click gameStartButton");
			Assert.Equal(20 - stage[2], ParameterManager.physicalValue);
			Assert.Equal(GameState.Running, GameManager.gameState);
		}
		ToBattle(0, 5, "PhysicalValue", "5", "PhysicalTime", Later);
		Play.Do("click gameStartButton", "wait 0.1");
		Assert.Equal(5, ParameterManager.physicalValue);
		Assert.Equal(GameState.Start, GameManager.gameState);
		Assert.NotNull(Play.Find("reformWindow"));
		Assert.Contains("\"体力不足\"", Play.Do("show FloatingWindowPool"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AStageOfChapterOneIsWonWhenItsWavesAreShotDown()
	{
		ToBattle(0, 0);
		Play.Do("click gameStartButton", "wait 3.5");
		// The heroes attack once enemies come, through their attack animation's Shoot event.
		Assert.Equal("gongji", Play.Find("Huoqiangshou(Clone)").GetComponentInChildren<SkeletonAnimation>().state.ToString());
		Assert.NotNull(Active("Huoqiangshou_zidan"));
		PlayOn(20);
		// The background layers scroll.
		Assert.True(Play.Find("Bg1(Clone)/layer2").transform.localPosition.x < -5);
		PlayOn(40);
		Assert.Equal("Settlement", Host.sceneName);
		string result = Play.Do("show SettlementManager");
		Assert.Contains("victorySprite", result);
		Assert.Contains("stageLabel \"1-1\"", result);
		Assert.Contains("starSprite3", result);
		// Three skeletons (5 gold) and an archer (8): their gold is what the battle gathered.
		Assert.Contains("goldLabel \"23\"", result);
		Assert.Equal(23, ParameterManager.GetGold());
		Assert.True(ParameterManager.GetGameScore() >= 3 * 80 + 100);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AStageIsLostWhenTheHouseFalls()
	{
		ToBattle(0, 1);
		Play.Do("click gameStartButton", "wait 30");
		// The archers' arrows fall on the house; the health bar follows.
		Assert.InRange(Play.Find("healthPoint_Slider").GetComponent<UISlider>().value, 0.01f, 0.99f);
		// The revive offer opens; declined, the battle ends.
		Play.Do("wait 40", "click BattleRevive/window/cancelButton", "wait 0.1");
		Assert.Equal("Settlement", Host.sceneName);
		string result = Play.Do("show SettlementManager");
		Assert.Contains("defeatSprite", result);
		Assert.DoesNotContain("victorySprite", result);
		Assert.DoesNotContain("starSprite1", result);
		Assert.Equal(0, ParameterManager.stageUnlocked);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheSettlementSavesScoreComboStarsGoldAndTheUnlockAndLeadsBackToTheStagesOrAgain()
	{
		ToBattle(0, 0, "Gold", "100");
		Play.Do("click gameStartButton");
		PlayOn(60);
		int score = ParameterManager.GetGameScore(), combo = ParameterManager.GetMaxCombo();
		Assert.Contains("scoreLabel \"" + score + "\"", Play.Do("show SettlementManager"));
		Assert.Equal(1, ParameterManager.stageUnlocked);

		// Back to the stages: 1-1 shows its three stars and 1-2 opens.
		Play.Do("click selectButton", "wait 0.1");
		Assert.Equal("SelectScene", Host.sceneName);
		Assert.True(Play.Find("stage1/star3").GetComponent<UISprite>().enabled);
		Play.Do("click stage2");
		Assert.Contains("levelName \"1-2\"", Play.Do("show selectWindow"));
		Assert.Equal(score.ToString(), Saved("_ScoreL0S0"));
		Assert.Equal(new[] { combo.ToString(), "3", "1", "123" }, new[] { Saved("_HitL0S0"), Saved("_StarL0S0"), Saved("_Stage"), Saved("Gold") });

		// Again: the same stage through the Loading scene.
		Play.ToMain(false);
		ParameterManager.isVictory = 0;
		Application.LoadLevel("Settlement");
		Play.Do("wait 0.1", "click replayButton", "wait 1");
		Assert.Equal("Battle", Host.sceneName);
		Assert.Equal("1-1", BattleControll.instance.stage_Label.text);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HitsDealTheHeroDamageCriticalsDoubleItAndEnemiesThatReachTheHouseHurtIt()
	{
		ToBattle(0, 0);
		Play.Do("click gameStartButton", "wait 4");
		string kulou = Active("Enemy_Kulou");
		// Still off screen (right of x 9): its collider is off and no hit lands.
		Assert.Equal("collider off\n", Play.Do("hit " + Active("Huoqiangshou_zidan") + " " + kulou));
		Play.Do("wait 6");
		EnemyData enemy = Enemy(kulou);
		float x = enemy.transform.position.x;
		int before = enemy.healthPoint, score = ParameterManager.GetGameScore();
		Play.Do("hit " + Active("Huoqiangshou_zidan") + " " + kulou);
		int damage = before - enemy.healthPoint;
		// 50 power, mode and house factors 1, times 0.9 to 1.1; a critical is twice that and scores 100.
		Assert.True(damage >= 45 && damage <= 55 || damage >= 90 && damage <= 110, "damage " + damage);
		Assert.Equal(damage > 55 ? 100 : 0, ParameterManager.GetGameScore() - score);
		Assert.Equal(x + 0.3f, enemy.transform.position.x, 3);

		// A skeleton that walks into the house strikes it once for its power, and gives nothing.
		Play.Do("hit " + kulou + " Monvzhijia(Clone)", "wait 2");
		Assert.Equal(1000 - 15, ParameterManager.nowHealth);
		Assert.Equal(damage > 55 ? 100 : 0, ParameterManager.GetGameScore() - score);

		// The musketeer's third mode burns: the fire follows its enemy, burns it, and goes back to its pool with it.
		ToBattle(0, 0, "HuoqiangshouMode", "3");
		Play.Do("click gameStartButton", "wait 10");
		kulou = Active("Enemy_Kulou");
		Assert.Equal("trigger\n", Play.Do("hit " + Active("Huoqiangshou_zhuoshao") + " " + kulou));
		Play.Do("wait 0.06");
		Transform fire = Play.Find("Debuff_zhuoshao001").transform, target = Play.Find(kulou).transform;
		Assert.Equal(target.position.x, fire.position.x, 3);
		// Its first burn finishes the skeleton, and the fire goes with it.
		Play.Do("wait 1.5");
		Assert.False(fire.gameObject.activeSelf);
		Assert.False(target.gameObject.activeSelf);

		// The second mode slows: half speed for its time; once it is over, a second slow lasts as long.
		ToBattle(0, 1, "HuoqiangshouMode", "2");
		Play.Do("click gameStartButton", "wait 7.5");
		enemy = Enemy(Active("Enemy_Weibing"));
		while (!enemy.collider2D.enabled) Play.Do("wait 0.1");
		for (int slow = 0; slow < 2; slow++)
		{
			Assert.Equal("trigger\n", Play.Do("hit " + Active("Huoqiangshou_jiansu") + " " + enemy.name));
			Play.Do("wait 4");
			Assert.Equal(0.5f, enemy.jiansuSpeed);
			Play.Do("wait 1.5");
			Assert.Equal(1f, enemy.jiansuSpeed);
			Assert.False(enemy.IsInvoking("Jiansu"));
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AKillGivesScoreComboItsGoldAndTheBestiaryOnceAlsoWhenKnockedBackButNothingInABossFight()
	{
		ToBattle(0, 0);
		Play.Do("click gameStartButton", "wait 11");
		// The witch's house sends its eggplant (a skill point) and knocks the skeleton away: one reward.
		Play.Do("click houseSkill", "wait 1");
		string kulou = Active("Enemy_Kulou");
		Assert.Equal("trigger\n", Play.Do("hit Qiezi " + kulou));
		Play.Do("wait 8");
		Assert.Equal(80, ParameterManager.GetGameScore());
		Assert.Equal(1, ParameterManager.GetMaxCombo());
		Assert.Equal(5, ParameterManager.GetBattleGold());
		Assert.Equal(1, ParameterManager.enemyUnlocked[3]);
		Assert.False(ParameterManager.enemyArray.Any(e => e.name == kulou));

		// With a boss on the field a kill gives no score, combo or gold.
		ParameterManager.bossArray.Add(new GameObject("boss"));
		Kill(Active("Enemy_Kulou"));
		Play.Do("wait 6");
		Assert.Equal(5, ParameterManager.GetBattleGold());
		Assert.Equal(1, ParameterManager.GetMaxCombo());
		// The bestiary and the achievements counted (skeletons gone, eggplant knock-backs) are saved.
		Assert.Equal(new[] { "1", "2", "1" }, new[] { Saved("_Enemy3"), Saved("EnemyScore3"), Saved("HeroScore8") });
		Assert.Empty(Host.Errors);
	}

	/// <summary>The battle's enemy pool with the named enemy's prefab added, as EnemySpawn adds a table's enemy.</summary>
	static SpawnPool EnemyPoolWith(string name)
	{
		SpawnPool pool = PoolManager.Pools["Enemy"];
		pool.CreatePrefabPool(new PrefabPool(((GameObject)Resources.Load("Prefabs/Enemy/" + name)).transform) { preloadAmount = 0 });
		return pool;
	}

	[Fact]
	public void AnItemAnEnemyDropsComesWhereItFalls()
	{
		ToBattle(0, 0);
		SpawnPool pool = EnemyPoolWith("Enemy_Kulou");
		// Skeletons walk in from x 5 for one to four seconds and fall; some drop a health potion, a fish or a letter.
		int drops = 0;
		for (int i = 0; i < 60 && drops < 3; i++)
		{
			new EnemySpawnOfTime(pool, new Vector3(5, -3.35f, -1), "Enemy_Kulou", 0, 1).SpwanEnemy("Enemy_Kulou");
			Play.Do("wait " + (1 + i % 4));
			EnemyData enemy = ParameterManager.enemyArray.Last().GetComponent<EnemyData>();
			enemy.healthPoint = 0;
			Play.Do("wait 0.02");
			GameObject item = Host.Objects().FirstOrDefault(o => o.activeInHierarchy && new[] { "HealthItem", "ScoreFish", "ScoreLetter" }.Any(o.name.StartsWith));
			if (item != null)
			{
				drops++;
				Assert.Equal(enemy.transform.position.x, item.transform.position.x, 0.2);
			}
			Play.Do("wait 5");
		}
		Assert.Equal(3, drops);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheChestBirdDropsItsBagAndTurnsAwayWithTheBagStillBehindIt()
	{
		ToBattle(0, 0);
		SpawnPool pool = EnemyPoolWith("Baoxiang_Niao");
		new EnemySpawnOfTime(pool, new Vector3(5, -3.35f, -1), "Baoxiang_Niao", 0, 1).SpwanEnemy("Baoxiang_Niao");
		Transform bird = ParameterManager.enemyArray.Last().transform, bag = bird.Find("Jinbidai(Clone)");
		Assert.True(bag.position.z > bird.position.z);
		// Past x 0 it lets the bag down, turns and flies back to the right.
		for (int i = 0; i < 100 && bird.eulerAngles.y != 180; i++) Play.Do("wait 0.1");
		Assert.Equal(180, bird.eulerAngles.y, 3);
		Assert.Same(bird, bag.parent);
		Assert.True(bag.position.z > bird.position.z, "bag " + bag.position.z + ", bird " + bird.position.z);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void VictoryComesThreeSecondsAfterTheStageTimeOnceNoEnemyIsLeft()
	{
		ToBattle(0, 0);
		Play.Do("click gameStartButton");
		PlayOn(21);
		// The last skeleton and the archer are left alive past the 40 s of the stage: no victory.
		Play.Do("wait 20");
		Assert.Equal("Battle", Host.sceneName);
		foreach (GameObject e in ParameterManager.enemyArray.ToArray()) Kill(e.name);
		// Its coins still fly: they count too. Then three seconds with nothing left.
		while (ParameterManager.enemyArray.Count + ParameterManager.otherArray.Count > 0) Play.Do("wait 0.02");
		Play.Do("wait 2.9");
		Assert.Equal("Battle", Host.sceneName);
		// With no enemy left the heroes stand.
		Assert.Equal("daiji", Play.Find("Huoqiangshou(Clone)").GetComponentInChildren<SkeletonAnimation>().state.ToString());
		Play.Do("wait 0.2");
		Assert.Equal("Settlement", Host.sceneName);
		Assert.Equal(1, ParameterManager.isVictory);
	}

	[Fact]
	public void StarsFollowTheHouseHealthAndOnlyTheFurthestStageUnlocksTheNext()
	{
		// The settlement as a battle leaves it: result, house health, score and combo.
		Action<int, int, int, float> settle = (stage, victory, score, health) =>
		{
			ParameterManager.nowLevelId = 0;
			ParameterManager.nowStageId = stage;
			ParameterManager.isVictory = victory;
			ParameterManager.nowHealth = health * ParameterManager.playerHealth;
			ParameterManager.score = score;
			Application.LoadLevel("Settlement");
			Play.Do("wait 0.1");
		};
		ToBattle(0, 0);
		settle(0, 1, 500, 0.6f);
		Assert.Equal(2, ParameterManager.levelStar);
		Assert.Equal(1, ParameterManager.stageUnlocked);
		settle(0, 1, 300, 0.3f);
		Assert.Equal(1, ParameterManager.levelStar);
		// A replay keeps the best score and stars and unlocks nothing more; a defeat unlocks nothing.
		Assert.Equal(1, ParameterManager.stageUnlocked);
		Assert.Contains("highScoreLabel \"500\"", Play.Do("show SettlementManager"));
		settle(1, 0, 900, 0.5f);
		Assert.Equal(0, ParameterManager.levelStar);
		Assert.Equal(1, ParameterManager.stageUnlocked);
		settle(1, 1, 100, 1f);
		Assert.Equal(3, ParameterManager.levelStar);
		Assert.Equal(2, ParameterManager.stageUnlocked);
		Assert.Equal(new[] { "500", "2", "900", "3", "2" }, new[] { Saved("_ScoreL0S0"), Saved("_StarL0S0"), Saved("_ScoreL0S1"), Saved("_StarL0S1"), Saved("_Stage") });
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EveryEnemyClassDiesThroughItsOwnDeathIntoTheBestiaryAndLeavesTheField()
	{
		string[] enemies = { "Baoxiang_Niao", "Baoxiang_Tu", "Enemy_Bianfuwang", "Enemy_Dijing", "Enemy_Dunbing", "Enemy_Feikongting", "Enemy_Huojianbing",
			"Enemy_Huojingling", "Enemy_Huolong", "Enemy_Jiumingmao", "Enemy_Kulou", "Enemy_Laoshujing", "Enemy_Paoche", "Enemy_Shijiu", "Enemy_Toudanbianfu",
			"Enemy_Tujiuxiaodi", "Enemy_Tujiuzhihuiguan", "Enemy_Wakuangshouren", "Enemy_Weibing", "Enemy_Xiaoemo" };
		// Before the start, so that no wave of the stage comes in between; the gunship's missiles aim at the house's spot, as once started.
		ToBattle(0, 0);
		ParameterManager.player = Play.Find("Player").transform;
		SpawnPool pool = PoolManager.Pools["Enemy"];
		int gold = 0;
		foreach (string name in enemies)
		{
			// As EnemySpawn adds a table's enemy to its pool and spawns it; the commander's minions come from the bullet pool.
			SpawnPool from = name == "Enemy_Tujiuxiaodi" ? ParameterManager.bulletPool : pool;
			if (from == pool) EnemyPoolWith(name);
			Vector3 at = new Vector3(name == "Enemy_Laoshujing" ? -10 : 5, -3.35f, -1);
			new EnemySpawnOfTime(from, at, name, 0, 1).SpwanEnemy(name);
			Play.Do("wait 0.5");
			EnemyData enemy = ParameterManager.enemyArray.Last(e => e.name.StartsWith(name)).GetComponent<EnemyData>();
			gold = ParameterManager.GetBattleGold();
			enemy.healthPoint = 0;
			Play.Do("wait 5");
			Assert.True(ParameterManager.enemyUnlocked[enemy.enemyID - 40001] == 1, name);
			Assert.False(enemy.gameObject.activeSelf, name + " is still on the field");
		}
		// The demon, the last, stays until its coins are out: they bring its gold.
		Assert.Equal(gold + 6, ParameterManager.GetBattleGold());
		// The archer knocked away by the eggplant leaves too.
		Play.Do("click gameStartButton", "wait 0.5", "click houseSkill", "wait 1");
		new EnemySpawnOfTime(pool, new Vector3(5, -3.35f, -1), "Enemy_Dijing", 0, 1).SpwanEnemy("Enemy_Dijing");
		GameObject archer = ParameterManager.enemyArray.Last(e => e.name.StartsWith("Enemy_Dijing"));
		Play.Do("wait 0.1", "hit Qiezi " + archer.name, "wait 3");
		Assert.False(archer.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EveryStageEndlessAndTutorialTableLoadsAndEveryEnemyAndBossClassComesInOne()
	{
		string[] keys = Enumerable.Range(1, 3).SelectMany(l => Enumerable.Range(1, 12).Select(s => l + "-" + s)).ToArray();
		var rows = keys.Concat(new[] { "0-0", "Teach-Teach" }).Concat(new[] { "Easy", "Normal", "Hard" }.SelectMany(t => new[] { 1, 2, 3 }.Select(i => "Endless-" + t + i)))
			.SelectMany(k => EnemySpawnJson.GetInstance().getSpawnJson(k.Split('-')[0], k.Split('-')[1]).Values).Select(r => r.enemyName).ToList();
		Type[] classes = typeof(EnemyData).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(EnemyData)) && !t.Name.StartsWith("Teach_") && t.Name != "Enemy_Tujiuxiaodi").ToArray();
		foreach (Type t in classes.Concat(new[] { typeof(Boss_Shijuren), typeof(Boss_Yaosai), typeof(Boss_Heiyanlong) }))
			Assert.Contains(rows, n => n == t.Name || n.StartsWith(t.Name + "_"));

		// Each story stage starts and runs its first waves without an error.
		foreach (string key in keys)
		{
			ToBattle(int.Parse(key.Split('-')[0]) - 1, int.Parse(key.Split('-')[1]) - 1);
			Play.Do("click gameStartButton", "wait 25");
			Assert.True(ParameterManager.enemyArray.Count > 0, key);
			Assert.Empty(Host.Errors);
		}
	}
}
