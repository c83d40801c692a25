using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class EndlessGoldTests
{
	/// <summary>A save past the tutorials and mangas with the given key/value pairs; the next launch opens SelectScene.</summary>
	static void ToSelect(params string[] save)
	{
		Play.ToMainWith(new[] { "Helper", "6", "Manga", "3" }.Concat(save).ToArray());
		Play.Do("click gameStartBtn", "wait 0.1");
	}

	static string Saved(string key) { return Play.Saved(key); }

	/// <summary>A time as the save holds it: year to second, comma separated.</summary>
	static string When(DateTime t)
	{
		return t.Year + "," + t.Month + "," + t.Day + "," + t.Hour + "," + t.Minute + "," + t.Second;
	}

	/// <summary>The musketeer's shots, as she fires them, hit the target (an object name or path) until its health is gone.</summary>
	static void Kill(string target, Func<int> health)
	{
		while (health() > 0)
		{
			GameObject shot = Host.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name.StartsWith("Huoqiangshou_zidan"));
			if (shot == null) Play.Do("wait 0.1");
			else Assert.Equal("trigger\n", Play.Do("hit " + shot.name + " " + target));
		}
	}

	[Fact]
	public void EndlessModeOpensAfterChapterOneCountsItsWavesEndsWhenTheHouseFallsAndKeepsTheNewHighScore()
	{
		ToSelect("_Level", "1", "EndlessHighScore", "50");
		Assert.Contains("endlessScore \"最高分： 50\"", Play.Do("show endlessBtn"));
		Play.Do("click endlessBtn", "wait 1");
		Assert.Equal("Battle", Host.sceneName);
		// The Endless pool holds every enemy of the enemy table.
		Assert.Equal(ParameterManager.enemydatas.Count, PoolManager.Pools["Endless"].prefabPools.Count);
		Play.Do("click gameStartButton", "wait 12");
		Assert.Equal(40, ParameterManager.physicalValue);
		Assert.Contains("wave_Label \"Wave 1\"", Play.Do("show battleWindow"));
		GameObject enemy = ParameterManager.enemyArray.First(e => e.GetComponent<Collider2D>().enabled);
		Assert.Same(PoolManager.Pools["Endless"].transform, enemy.transform.parent);
		Kill(enemy.name, () => enemy.GetComponent<EnemyData>().healthPoint);
		Play.Do("wait 20");
		Assert.Contains("wave_Label \"Wave 2\"", Play.Do("show battleWindow"));
		int score = ParameterManager.GetGameScore();
		Assert.True(score > 50);

		// The waves go on until the house falls; the revive offer is declined.
		for (int i = 0; i < 60 && ParameterManager.nowHealth > 0; i++) Play.Do("wait 10");
		if (Host.sceneName == "Battle") Play.Do("click BattleRevive/window/cancelButton", "wait 0.1");
		Assert.Equal("Settlement", Host.sceneName);
		string result = Play.Do("show SettlementManager");
		Assert.Contains("stageLabel \"无尽模式\"", result);
		Assert.Contains("highScoreLabel \"" + score + "\"", result);
		Assert.Contains("newRecordSprite", result);
		Assert.Contains("waveLabel \"Wave " + ParameterManager.endlessWave + "\"", result);
		Assert.True(ParameterManager.endlessWave >= 3);
		Play.Do("click selectButton", "wait 0.1");
		Assert.Contains("endlessScore \"最高分： " + score + "\"", Play.Do("show endlessBtn"));
		Assert.Equal(score.ToString(), Saved("EndlessHighScore"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheEndlessHighScoreIsKeptOnlyWhenBeaten()
	{
		ToSelect("_Level", "1", "EndlessHighScore", "500");
		Action<int> settle = score =>
		{
			ParameterManager.nowLevelId = ParameterManager.nowStageId = -1;
			ParameterManager.score = score;
			Application.LoadLevel("Settlement");
			Play.Do("wait 0.1");
		};
		settle(300);
		Assert.Contains("highScoreLabel \"500\"", Play.Do("show SettlementManager"));
		Assert.Null(Play.Find("newRecordSprite"));
		// An equal score is no record either.
		settle(500);
		Assert.Null(Play.Find("newRecordSprite"));
		settle(800);
		Assert.Contains("highScoreLabel \"800\"", Play.Do("show SettlementManager"));
		Assert.NotNull(Play.Find("newRecordSprite"));
		settle(600);
		Assert.Contains("highScoreLabel \"800\"", Play.Do("show SettlementManager"));
		Assert.Equal("800", Saved("EndlessHighScore"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EveryRowOfAnEndlessWaveComesAlsoAfterAnInstantFirstRowAndItsSpawnerGoesAfterTheLast()
	{
		ToSelect("_Level", "1");
		Play.Do("click endlessBtn", "wait 1");
		// A spawner as a table row makes it, held to its first wave: Easy1 opens with one demon, then skeletons for 20 s and an archer at 10 s.
		GameObject spawner = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/EnemySpawn/Endless_Easy"));
		spawner.GetComponent<EndlessEnemy>().maxID = 2;
		Play.Do("wait 15");
		Assert.NotNull(Play.Find("Endless_Easy(Clone)"));
		Play.Do("wait 6");
		Assert.Null(Play.Find("Endless_Easy(Clone)"));
		string[] names = PoolManager.Pools["Endless"].transform.Cast<Transform>().Select(t => t.name).ToArray();
		Assert.Equal(1, names.Count(n => n.StartsWith("Enemy_Xiaoemo")));
		Assert.InRange(names.Count(n => n.StartsWith("Enemy_Kulou")), 5, 6);
		Assert.Equal(1, names.Count(n => n.StartsWith("Enemy_Dijing")));
		Assert.Equal(1, ParameterManager.endlessWave);

		// A timed row of the gold wagon spawns it as an instant row does (it is no EnemyData).
		SpawnPool pool = PoolManager.Pools["Enemy"];
		pool.CreatePrefabPool(new PrefabPool(((GameObject)Resources.Load("Prefabs/Enemy/GoldEnemy_Huoche")).transform) { preloadAmount = 0 });
		new EnemySpawnOfTime(pool, new Vector3(13, -3.82f, -1), "GoldEnemy_Huoche", 5, 1).StartSpawn();
		Play.Do("wait 1");
		Assert.Equal(9, ParameterManager.bossArray.Count);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AnEnemyBackFromItsPoolHasTheHealthOfTheWaveItComesIn()
	{
		ToSelect("_Level", "1");
		Play.Do("click endlessBtn", "wait 1", "click gameStartButton");
		// The first wave's enemies are shot down as they come on screen.
		System.Collections.Generic.HashSet<GameObject> first = new System.Collections.Generic.HashSet<GameObject>();
		while (ParameterManager.endlessWave < 2)
		{
			foreach (GameObject e in ParameterManager.enemyArray.ToArray())
			{
				first.Add(e);
				if (e.GetComponent<Collider2D>().enabled) Kill(e.name, () => e.activeSelf ? e.GetComponent<EnemyData>().healthPoint : 0);
			}
			Play.Do("wait 0.5");
		}
		GameObject[] left = ParameterManager.enemyArray.ToArray();
		Play.Do("wait 15");
		// What the second wave sends, new or back from its pool, has its 20% more health.
		GameObject[] second = ParameterManager.enemyArray.Except(left).ToArray();
		Assert.Contains(second, first.Contains);
		foreach (EnemyData enemy in second.Select(e => e.GetComponent<EnemyData>()))
		{
			int health = ParameterManager.enemydatas[enemy.enemyID].health;
			Assert.Equal(health + (int)(health * (2 * 0.1f)), enemy.maxHealthPoint);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheGoldWagonsEnemiesDropTheirGoldWhichIsKeptAndPlayingStartsTheCooldown()
	{
		ToSelect("_Stage", "6", "Gold", "100", "GoldStageTime", When(DateTime.Now.AddHours(-1)));
		Play.Do("click goldStageBtn", "wait 1");
		Assert.Equal("Battle", Host.sceneName);
		Play.Do("click gameStartButton", "wait 10");
		Assert.Equal(50, ParameterManager.physicalValue);
		// The wagon has brought its nine gold enemies; one is shot down and another takes its place.
		GameObject gold = ParameterManager.bossArray[0];
		Assert.Equal(9, ParameterManager.bossArray.Count);
		Assert.Equal("GoldEnemy_Huoche001", gold.transform.parent.parent.parent.name);
		Kill(gold.name + "/" + gold.name, () => gold.GetComponent<Enemy_GoldEnemyHuowu>().healthPoint);
		// Its coins fly to the counter.
		Play.Do("wait 6");
		Assert.False(gold.activeInHierarchy);
		Assert.Equal(9, ParameterManager.bossArray.Count);
		Assert.Contains("gold_Label \"222\"", Play.Do("show battleWindow"));

		// Past the stage's 45 s the wagon is still leaving with the rest; once it is gone, the stage ends.
		Play.Do("wait " + (45 - GameTimer.gameTime).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.Equal("Battle", Host.sceneName);
		Play.Do("wait 8");
		Assert.Equal("Settlement", Host.sceneName);
		string result = Play.Do("show SettlementManager");
		Assert.Contains("stageLabel \"金币关卡\"", result);
		Assert.Contains("goldLabel \"222\"", result);
		Assert.DoesNotContain("replayButton", result);

		// Back at the stages, the cooldown runs.
		Play.Do("click selectButton", "wait 0.1", "click goldStageBtn", "wait 0.1");
		Assert.Equal("SelectScene", Host.sceneName);
		Assert.Contains("timeLabel \"还差:5:59:", Play.Do("show goldStageBtn"));
		Assert.Contains("scoreMess \"时间还没到，请稍等\"", Play.Do("show FloatingWindowPool"));
		Assert.Equal("322", Saved("Gold"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheGoldStageCooldownIsKeptAfterARestartAndOpensTheEntryOnlyOnceItHasRunOut()
	{
		ToSelect("_Level", "1", "GoldStageTime", When(DateTime.Now.AddSeconds(30)));
		Assert.Contains("timeLabel \"还差:0:0:", Play.Do("show goldStageBtn"));
		Play.Do("click goldStageBtn", "wait 0.1");
		Assert.Equal("SelectScene", Host.sceneName);

		ToSelect("_Level", "1", "GoldStageTime", When(DateTime.Now.AddSeconds(-30)));
		Assert.Contains("timeLabel \"可以进入\"", Play.Do("show goldStageBtn"));
		Play.Do("click goldStageBtn", "wait 0.1");
		Assert.Equal("Loading", Host.sceneName);
		// Entering has started six hours of cooldown, saved with the game.
		Play.Do("quit");
		Play.ToMain(false);
		Play.Do("click gameStartBtn", "wait 0.1", "click goldStageBtn", "wait 0.1");
		Assert.Equal("SelectScene", Host.sceneName);
		Assert.Contains("timeLabel \"还差:5:59:", Play.Do("show goldStageBtn"));
		Assert.Empty(Host.Errors);
	}
}
