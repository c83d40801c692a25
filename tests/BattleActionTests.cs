using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class BattleActionTests
{
	/// <summary>A save past the tutorials with these key/value pairs, then the stage's battle started from its formation window.</summary>
	static void Start(int level, int stage, params string[] save)
	{
		Play.ToMainWith(new[] { "Helper", "6" }.Concat(save).ToArray());
		ParameterManager.nowLevelId = level;
		ParameterManager.nowStageId = stage;
		Application.LoadLevel("Battle");
		Play.Do("wait 0.1", "click gameStartButton", "wait 0.3");
	}

	static string Saved(string key) { return Play.Saved(key); }

	static T Of<T>(string name) where T : Component { return Play.Find(name).GetComponent<T>(); }

	static GameObject[] Actives(string prefix) { return Host.Objects().Where(o => o.activeInHierarchy && o.name.StartsWith(prefix)).ToArray(); }

	static string Active(string prefix) { return Actives(prefix).Select(o => o.name).FirstOrDefault(); }

	static float Factor(HeroEnum hero) { return ParameterManager.modeFactor[(int)hero]; }

	static float SkillForce(HeroEnum hero) { return ParameterManager.heroAttribute[(int)hero].skillForce; }

	/// <summary>A skill button's cooldown: its time, and whether it is running (its collider blocks the button).</summary>
	static SkillCD Cooldown(string button) { return Of<SkillCD>(button + "/CD"); }

	const string Owned = "_Role1,1,_Role2,1,_Role3,1,_Role4,1,_Role5,1,_Role6,1,_Role7,1,_Role8,1,itemType1,CDSpeed,item2,9";

	static string[] Team(string top, string center, string bottom)
	{
		return Owned.Split(',').Concat(new[] { "top", top, "center", center, "bottom", bottom }).ToArray();
	}

	[Fact]
	public void EachHerosSkillSpendsItsPointsStartsItsCooldownAndDoesWhatItsSkillSays()
	{
		// Enemies come at 3 s; the potion gives 5 skill points.
		Start(0, 0, Team("Lianjinshi", "Huoqiangshou", "Monv"));
		Play.Do("wait 8", "click item1", "click topBtn", "click centerBtn", "click bottomBtn", "wait 0.1");
		Assert.Equal(8 - 2 - 1 - 2, ParameterManager.skillPoint);
		Assert.Equal(new[] { 25f, 20f, 25f }, new[] { Cooldown("topBtn").time, Cooldown("centerBtn").time, Cooldown("bottomBtn").time });
		Assert.True(Of<BoxCollider>("centerBtn/CD").enabled);
		// Each skill shows its hero sliding in, in place of the last one.
		Assert.Null(Play.Find("LianjinshiSkillEffect(Clone)"));
		Assert.NotNull(Play.Find("MonvSkillEffect(Clone)/heroImage"));
		// The witch's beam is her skill's for six seconds, at the skill's force.
		Assert.Equal(SkillForce(HeroEnum.Monv), Factor(HeroEnum.Monv));
		Assert.True(MonvArrowMove.skill);
		Play.Do("wait 1.3");
		// The musketeer fires her burst at the skill's force; the alchemist throws fifteen big bottles.
		Assert.Equal(SkillForce(HeroEnum.Huoqiangshou), Factor(HeroEnum.Huoqiangshou));
		Assert.True(Play.Find("qianghuo_da").activeSelf);
		Assert.Equal(15, Actives("Lianjinshi_pingzi_jineng").Length);
		Assert.Equal(SkillForce(HeroEnum.Lianjinshi), Factor(HeroEnum.Lianjinshi));
		Assert.Equal("Monv_Laser_Skill", Play.Find("Monv_body").GetComponent<Shoot_Monv>().skillLaser.name);
		Play.Do("wait 5");
		Assert.Equal(1f, Factor(HeroEnum.Huoqiangshou));
		Assert.Equal(1f, Factor(HeroEnum.Lianjinshi));
		Assert.Equal(1f, Factor(HeroEnum.Monv));
		Assert.False(MonvArrowMove.skill);
		Assert.Null(Play.Find("qianghuo_da"));
		Assert.Equal("gongji", Play.Find("Huoqiangshou_body").GetComponent<SkeletonAnimation>().state.ToString());
		Assert.Empty(Host.Errors);

		Start(0, 0, Team("Jinglinggongshou", "Renougongzhu", "Shimozhaohuanshi"));
		Play.Do("wait 8", "click item1", "click topBtn", "click centerBtn", "click bottomBtn", "wait 0.1");
		Assert.Equal(0, ParameterManager.skillPoint);
		Assert.NotNull(Active("Jinglinggongshou_juqi"));
		Assert.NotNull(Active("Renougongzhu_fazhen"));
		Assert.Equal(SkillForce(HeroEnum.Renougongzhu), Factor(HeroEnum.Renougongzhu));
		// The summoner's black hole hurts nothing until its last second.
		Collider2D hole = Of<Collider2D>(Active("Shimo_heidong"));
		Assert.False(hole.enabled);
		Assert.True(ParameterManager.isShimoheidong);
		Play.Do("wait 0.6");
		Assert.NotNull(Active("Renougongzhu_Dazhao"));
		Assert.Equal(1f, Factor(HeroEnum.Renougongzhu));
		Play.Do("wait 1");
		Assert.NotNull(Active("Jinglinggongshou_dajian"));
		Assert.Equal(SkillForce(HeroEnum.Jinglinggongshou), Factor(HeroEnum.Jinglinggongshou));
		Play.Do("wait 1.5");
		Assert.True(hole.enabled);
		Play.Do("wait 1");
		Assert.False(hole.enabled);
		Assert.False(ParameterManager.isShimoheidong);
		Assert.Equal(1f, Factor(HeroEnum.Jinglinggongshou));
		Assert.Empty(Host.Errors);

		// The songstress heals half the house, shields it and triples every shot; the cat girl's
		// schools fall for six seconds; the priestess's shield crosses the field, the house unhurt.
		Start(0, 0, Team("Geji", "Maoniang", "Jisi"));
		Play.Do("wait 8", "click item1");
		Play.Do("click topBtn", "click centerBtn", "wait 0.1");
		Assert.True(ParameterManager.isInvincible);
		Assert.Equal(3, ParameterManager.skillPowerFactor);
		Assert.Equal(3, Actives("Item_PowerUp").Length);
		Assert.Equal(new[] { 30f, 28f, 30f }, new[] { Cooldown("topBtn").time, Cooldown("centerBtn").time, Cooldown("bottomBtn").time });
		Play.Do("wait 2");
		Assert.Equal(2, Actives("Maoniang_yuqun").Length);
		Assert.Equal(SkillForce(HeroEnum.Maoniang), Factor(HeroEnum.Maoniang));
		Play.Do("wait 6");
		Assert.Equal(1f, Factor(HeroEnum.Maoniang));
		Assert.Equal(2, ParameterManager.skillPoint);
		// The magic stone at 30 s gives the third point the priestess needs.
		Play.Do("wait 15", "tap SkillPoint", "wait 1.6", "click bottomBtn", "wait 0.6");
		Assert.True(ParameterManager.isJisiDun);
		Assert.NotNull(Active("Jisi_dun"));
		float health = ParameterManager.nowHealth;
		Assert.Equal("trigger\n", Play.Do("hit " + OnScreen().name + " Monvzhijia(Clone)"));
		Play.Do("wait 2");
		Assert.Equal(health, ParameterManager.nowHealth);
		Play.Do("wait 6");
		Assert.False(ParameterManager.isJisiDun);
		Assert.Equal(1, ParameterManager.skillPowerFactor);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ABurnHurtsOncePerSecondWhileItTouchesAndStopsWhenItIsGone()
	{
		Start(0, 0);
		Play.Do("wait 4");
		EnemyData enemy = ParameterManager.enemyArray[0].GetComponent<EnemyData>();
		for (int i = 0; i < 100 && !enemy.collider2D.enabled; i++) Play.Do("wait 0.1");
		GameObject burn = new GameObject("burn");
		burn.tag = "Ranshao";
		burn.AddComponent<BoxCollider2D>().isTrigger = true;
		int health = enemy.healthPoint;
		Assert.Equal("trigger", Host.Hit(burn, enemy.gameObject));
		Play.Do("wait 2.05");
		Assert.Equal(health - 2 * ParameterManager.HeroAttack(1, 1), enemy.healthPoint);
		burn.SetActive(false);
		Play.Do("wait 1.5");
		Assert.Equal(health - 2 * ParameterManager.HeroAttack(1, 1), enemy.healthPoint);
	}

	[Fact]
	public void ACoolingSkillTakesNoTapOneStillPlayingWarnsAndTooFewPointsDoNothing()
	{
		Start(0, 0, Owned.Split(',').Concat(new[] { "top", "Lianjinshi", "_SuperCombo0", "1", "superComboType", "1" }).ToArray());
		Play.Do("wait 8", "click centerBtn", "click centerBtn", "click houseSkill", "click houseSkill");
		Assert.Equal(3 - 1 - 1, ParameterManager.skillPoint);
		// One point left: the alchemist (2) and the lightning (3) do nothing, and no cooldown starts.
		Play.Do("click topBtn", "click superBtn", "wait 0.1");
		Assert.Equal(1, ParameterManager.skillPoint);
		Assert.False(Play.Find("Lianjinshi_body").GetComponent<HeroData>().isPlaying);
		Assert.False(Of<SuperCombo>("SuperCombo").isPlaying);
		Assert.Null(Of<Animator>("black").lastTrigger);
		// A cooling button's overlay takes the tap: a second tap neither fires nor warns.
		Play.Do("click item1", "wait 0.1", "click superBtn", "click superBtn");
		Assert.Equal(6 - 3, ParameterManager.skillPoint);
		Assert.DoesNotContain("技能正在释放中…", Play.Do("show FloatingWindowPool"));
		// The potion runs cooldowns four times as fast: the musketeer's ends while her skill still plays.
		Play.Do("wait 5.2", "click centerBtn");
		Assert.Contains("技能正在释放中…", Play.Do("show FloatingWindowPool"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AGejiBuffCaughtDuringASkillEndsAtTheHerosOwnForce()
	{
		Start(0, 0, Team("Geji", "Huoqiangshou", ""));
		Play.Do("wait 8", "click centerBtn", "wait 3");
		Assert.Equal(3f, Factor(HeroEnum.Huoqiangshou));
		// A note of the songstress touches the musketeer: half as strong again, for three seconds.
		Assert.Equal("trigger\n", Play.Do("hit " + Active("Geji_yinfu") + " Huoqiangshou_body", "wait 0.05"));
		Assert.Equal(4.5f, Factor(HeroEnum.Huoqiangshou));
		Assert.NotNull(Play.Find("Buff_Geji_yinfu(Clone)"));
		// The burst ends under the buff, then the buff: her own force, not the skill's, is left.
		Play.Do("wait 2.7");
		Assert.Equal(1.5f, Factor(HeroEnum.Huoqiangshou));
		Play.Do("wait 0.5");
		Assert.Equal(1f, Factor(HeroEnum.Huoqiangshou));
		Assert.Null(Play.Find("Buff_Geji_yinfu(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MagicStonesComeOnTheStageTablesTimesAndATappedOneFliesToTheCounterForAPoint()
	{
		// Stage 1-1: a stone every 20 s from 10 s to 40 s.
		Start(0, 0);
		Play.Do("wait 29.5");
		Assert.Null(Active("SkillPointButton"));
		Play.Do("wait 0.4");
		Assert.Equal(Play.Find("SkillPointController/point1").transform.position, Play.Find("SkillPointButton(Clone)").transform.position);
		Play.Do("tap SkillPoint", "wait 0.4");
		Assert.Null(Active("SkillPointButton"));
		Assert.NotNull(Play.Find("SkillPoint(Clone)"));
		Assert.Contains("\"X3\"", Play.Do("show skillPoint_Label"));
		Play.Do("wait 1.2");
		Assert.Null(Play.Find("SkillPoint(Clone)"));
		Assert.Contains("\"X4\"", Play.Do("show skillPoint_Label"));
		// The next would come at 50 s, past the rows' end.
		Play.Do("wait 25");
		Assert.Null(Active("SkillPointButton"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>The first enemy on screen (its collider on).</summary>
	static EnemyData OnScreen()
	{
		return ParameterManager.enemyArray.Select(e => e.GetComponent<EnemyData>()).First(e => e.GetComponent<Collider2D>().enabled && e.healthPoint > 0);
	}

	/// <summary>What a contact of the named object with the enemy takes from it: the power, or twice it on a critical.</summary>
	static void Hurts(string by, int power)
	{
		EnemyData enemy = OnScreen();
		int before = enemy.healthPoint;
		Assert.Equal("trigger\n", Play.Do("hit " + by + " " + enemy.name));
		Assert.Contains(before - enemy.healthPoint, new[] { power, 2 * power });
	}

	[Fact]
	public void TheHouseSkillCostsAPointAndDoesItsHousesEffect()
	{
		// The witch's house: its eggplant attacks for ten seconds.
		Start(0, 0);
		Play.Do("wait 8", "click houseSkill", "wait 1");
		Assert.Equal(2, ParameterManager.skillPoint);
		Assert.Equal(30f, Cooldown("houseSkill").time);
		Assert.True(Of<Collider2D>("Qiezi").enabled);
		Play.Do("wait 10");
		Assert.False(Of<Collider2D>("Qiezi").enabled);
		Assert.Equal("yidong", Of<SkeletonAnimation>("Qiezi").state.ToString());

		// The fortress: its chick throws eggs for seven seconds; each bursts into a blast that takes 500.
		Start(0, 0, "_House1", "1", "houseID", "1");
		Play.Do("wait 8", "click houseSkill", "wait 1");
		Assert.NotNull(Play.Find("Xiaoji/xiaoji"));
		Assert.Equal(35f, Cooldown("houseSkill").time);
		while (Active("House_Jidanyan") == null) Play.Do("wait 0.1");
		Hurts(Active("House_Jidanyan"), 500);
		Play.Do("wait 6");
		Assert.Null(Play.Find("Xiaoji/xiaoji"));

		// The tree house: its squirrel heals 5% of the house a second for ten seconds.
		Start(0, 0, "_House2", "1", "houseID", "2");
		Play.Do("wait 10");
		Play.Do("hit " + OnScreen().name + " Jinglingshuwu(Clone)", "wait 2");
		Assert.Equal(1200 - 15, ParameterManager.nowHealth);
		Play.Do("click houseSkill", "wait 1.05");
		Assert.Equal(1200, ParameterManager.nowHealth);
		Assert.NotNull(Active("House_huafei"));
		Play.Do("wait 9");
		Assert.Null(Active("House_huafei"));
		Assert.Equal("yidong", Of<SkeletonAnimation>("Songshu").state.ToString());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheSuperComboCostsItsPointsHasItsCooldownAndStrikesStopsTimeOrFires()
	{
		// Lightning: 20 bolts of 300 from the fifth second.
		Start(0, 0, "_SuperCombo0", "1", "superComboType", "1");
		Play.Do("wait 8", "click superBtn", "wait 0.1");
		Assert.Equal(0, ParameterManager.skillPoint);
		Assert.Equal(40f, Cooldown("superBtn").time);
		Assert.Equal("open", Of<Animator>("black").lastTrigger);
		Assert.NotNull(Play.Find("spriteRenderer/SC_Shandianfengbao(Clone)"));
		Play.Do("wait 4.3");
		Assert.NotNull(Active("SC_shandian_yun"));
		Hurts(Active("SC_shandian_luolei"), 300);
		Play.Do("wait 5");
		Assert.False(Of<SuperCombo>("SuperCombo").isPlaying);
		Assert.Equal("close", Of<Animator>("black").lastTrigger);

		// Time stop (4 points): for five seconds enemies, heroes, the background and the stage clock stand still.
		Start(0, 0, "_House1", "1", "houseID", "1", "_SuperCombo1", "1", "superComboType", "2", "itemType1", "CDSpeed", "item2", "1");
		Play.Do("wait 8", "click item1", "wait 0.1", "click superBtn", "wait 4");
		Assert.True(ParameterManager.isTimeStop);
		EnemyData enemy = OnScreen();
		Transform layer = Play.Find("Bg1(Clone)/layer2").transform;
		float x = enemy.transform.position.x, bg = layer.localPosition.x, clock = GameTimer.gameTime;
		Play.Do("wait 2");
		Assert.Equal(new[] { x, bg, clock }, new[] { enemy.transform.position.x, layer.localPosition.x, GameTimer.gameTime });
		Assert.Equal(0f, Of<SkeletonAnimation>("Huoqiangshou_body").timeScale);
		Play.Do("wait 3.2");
		Assert.False(ParameterManager.isTimeStop);
		Play.Do("wait 0.5");
		Assert.True(enemy.transform.position.x < x && layer.localPosition.x < bg && GameTimer.gameTime > clock);
		Assert.Equal(1f, Of<SkeletonAnimation>("Huoqiangshou_body").timeScale);

		// The cannon (5 points): five blasts of 800 at the crosshair.
		Start(0, 0, "_House2", "1", "houseID", "2", "_SuperCombo2", "1", "superComboType", "3", "itemType1", "CDSpeed", "item2", "1");
		Play.Do("wait 8", "click item1", "wait 0.1", "click superBtn", "wait 2");
		Assert.Equal(3, ParameterManager.skillPoint);
		Assert.NotNull(Active("SC_shitupao_juqi"));
		Play.Do("wait 2.5");
		Hurts(Active("SC_shitupao_baozha"), 800);
		Play.Do("wait 5");
		Assert.False(Of<SuperCombo>("SuperCombo").isPlaying);
		Assert.Empty(Host.Errors);
	}

	static bool Cooling(string slot) { return Of<BoxCollider>("itemSpriteCD" + slot).enabled; }

	[Fact]
	public void EachItemDoesItsEffectStartsItsCooldownAndIsCountedDown()
	{
		// Health: not at full health; half the house back. Power: every shot three times for 20 s.
		Start(0, 0, "itemType1", "Health", "itemType2", "Power", "item0", "2", "item1", "1");
		Play.Do("wait 10", "click item1");
		Assert.Contains("\"生命值已满\"", Play.Do("show FloatingWindowPool"));
		Assert.False(Cooling("1"));
		Play.Do("hit " + OnScreen().name + " Monvzhijia(Clone)", "wait 2");
		Assert.Equal(985, ParameterManager.nowHealth);
		Play.Do("click item1", "click item2", "wait 0.1");
		Assert.Equal(1000, ParameterManager.nowHealth);
		Assert.True(Cooling("1") && Cooling("2"));
		Assert.Equal(3, ParameterManager.itemPowerFactor);
		Assert.Equal(1, Actives("Item_PowerUp").Length);
		Assert.Contains("item1Num_Label \"1\"", Play.Do("show battleWindow"));
		// The power lasts 20 s; the potions cool for 30 s and 40 s.
		Play.Do("wait 20");
		Assert.Equal(1, ParameterManager.itemPowerFactor);
		Assert.True(Cooling("1"));
		Play.Do("wait 10.1");
		Assert.False(Cooling("1"));
		Assert.True(Cooling("2"));
		Assert.Equal(new[] { "1", "0" }, new[] { Saved("item0"), Saved("item1") });

		// Cooldown potion: five points, and skills cool four times as fast for 10 s. Invincible: 5 s unhurt.
		Start(0, 0, "itemType1", "CDSpeed", "itemType2", "Invincible", "item2", "1", "item3", "1");
		Play.Do("wait 10", "click item1", "click item2");
		Assert.Equal(8, ParameterManager.skillPoint);
		Assert.Equal(4, ParameterManager.cdSpeed);
		Assert.NotNull(Active("Item_Invincible"));
		Play.Do("hit " + OnScreen().name + " Monvzhijia(Clone)", "wait 2");
		Assert.Equal(1000, ParameterManager.nowHealth);
		Play.Do("wait 3.1");
		Assert.False(ParameterManager.isInvincible);
		Play.Do("wait 5");
		Assert.Equal(1, ParameterManager.cdSpeed);
		Assert.Equal(new[] { "0", "0" }, new[] { Saved("item2"), Saved("item3") });

		// The mana shield takes the hits instead of the house, for 30 s.
		Start(0, 0, "itemType1", "ManaShield", "item4", "1");
		Play.Do("wait 10", "click item1");
		Assert.NotNull(Play.Find("Item_ManaShield(Clone)"));
		Play.Do("hit " + OnScreen().name + " Monvzhijia(Clone)", "wait 2");
		Assert.Equal(1000, ParameterManager.nowHealth);
		Assert.Equal(1000 - 15, ParameterManager.manaShield);
		Play.Do("wait 28");
		Assert.False(ParameterManager.isShield);
		Assert.Null(Play.Find("Item_ManaShield(Clone)"));
		Assert.NotNull(Play.Find("Item_ManaShield_Boom(Clone)"));
		Assert.Equal("0", Saved("item4"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ASecondManaShieldTakesTheFirstOnesPlaceAndKeepsItsOwnThirtySeconds()
	{
		Start(0, 0, "itemType1", "ManaShield", "item4", "2");
		Play.Do("wait 10", "click item1", "wait 10");
		// The button cools for longer than a shield lasts, so the second one is raised as the button does it.
		ItemManager.instance.OpenManaShield();
		Play.Do("wait 0.1");
		Assert.Single(Actives("Item_ManaShield("));
		Play.Do("wait 10");
		Assert.True(ParameterManager.isShield);
		Assert.Single(Actives("Item_ManaShield("));
		Play.Do("wait 20");
		Assert.False(ParameterManager.isShield);
		Assert.Empty(Actives("Item_ManaShield("));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WithNoneLeftTheBuyWindowWaitsBuysWithGoldAndUsesTheItemOrCancels()
	{
		Start(0, 0, "itemType1", "Power", "itemType2", "ManaShield", "Gold", "700");
		Play.Do("wait 10", "click item1");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(ParameterManager.isBuyItemTime);
		string window = Play.Do("show BattleBuyItem");
		Assert.Contains("itemPrice \"300\"", window);
		Assert.Contains("goldLabel \"700\"", window);
		// Three cost more gold than there is: the buy button is off.
		Play.Do("click addButton", "click addButton", "click BattleBuyItem/window/buyButton");
		Assert.Contains("itemPrice \"900\"", Play.Do("show BattleBuyItem"));
		Assert.Equal(700, ParameterManager.gold);
		Assert.DoesNotContain("您的金币不足", Play.Do("show FloatingWindowPool"));
		Play.Do("click reductionButton", "click BattleBuyItem/window/buyButton", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ParameterManager.isBuyItemTime);
		Assert.Equal(100, ParameterManager.gold);
		Assert.Equal(3, ParameterManager.itemPowerFactor);
		Assert.Contains("item1Num_Label \"1\"", Play.Do("show battleWindow"));
		// The shield costs 500: cancelled, the battle goes on.
		Play.Do("click item2");
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click BattleBuyItem/window/cancelButton", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(ParameterManager.isShield);
		Assert.Equal(new[] { "100", "1", "0" }, new[] { Saved("Gold"), Saved("item1"), Saved("item4") });
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PauseStopsTheBattleContinuesRestartsOrLeavesEscapeTogglesAndTheSlidersSetTheVolume()
	{
		Start(0, 0);
		Play.Do("wait 10", "click pauseButton");
		Assert.Equal(0f, Time.timeScale);
		EnemyData enemy = OnScreen();
		float x = enemy.transform.position.x;
		Play.Do("wait 1");
		Assert.Equal(x, enemy.transform.position.x);
		Play.Do("set bgmValue 0.3", "set seValue 0.6", "click continueButton", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(enemy.transform.position.x < x);
		Assert.Equal(new[] { 0.3f, 0.6f }, new[] { SoundManager.instance.GetBGMVolume(), SoundManager.instance.GetSEVolume() });
		Play.Do("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Play.Do("key Escape");
		Assert.Equal(1f, Time.timeScale);
		// Restart: the stage again through the Loading scene, from its formation window.
		Play.Do("click pauseButton", "click reastButton", "wait 1");
		Assert.Equal("Battle", Host.sceneName);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Play.Find("reformWindow"));
		Assert.Equal(new[] { "0.3", "0.6" }, new[] { JsonManager.GetString("BGMVolume"), JsonManager.GetString("SEVolume") });
		// Before the start Escape leaves for the stages; so does the pause window's button.
		Play.Do("key Escape", "wait 0.1");
		Assert.Equal("SelectScene", Host.sceneName);
		Start(0, 0);
		Play.Do("click pauseButton", "click mainButton", "wait 0.1");
		Assert.Equal("SelectScene", Host.sceneName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WhenTheHouseFallsTheReviveOfferGoesOnInvincibleFor1000GoldElseTheBattleIsLost()
	{
		// Stage 1-2's archers bring the house down.
		Start(0, 1, "Gold", "1200");
		Play.Do("wait 70");
		Assert.True(ParameterManager.nowHealth <= 0);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1f, Of<TweenScale>("BattleRevive/window").tweenFactor);
		Play.Do("click BattleRevive/window/buyButton", "wait 0.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1000, ParameterManager.nowHealth);
		Assert.True(ParameterManager.isInvincible);
		Assert.Equal(GameState.Running, GameManager.gameState);
		Play.Do("wait 1");
		Assert.Equal("Battle", Host.sceneName);
		Assert.Equal("200", Saved("Gold"));

		// Too little gold: the offer refuses and the battle is lost.
		Start(0, 1, "Gold", "999");
		Play.Do("wait 70", "click BattleRevive/window/buyButton");
		Assert.Contains("\"您的金币不足\"", Play.Do("show FloatingWindowPool"));
		Play.Do("wait 0.1");
		Assert.Equal("Settlement", Host.sceneName);
		Assert.Contains("defeatSprite", Play.Do("show SettlementManager"));
		Assert.Equal("999", Saved("Gold"));
		Assert.Empty(Host.Errors);
	}

	/// <summary>The musketeer's shots hit the target until it is down (more shots come as time goes on).</summary>
	static int Shoot(string target, Func<bool> down)
	{
		int hits = 0;
		while (!down())
		{
			Assert.True(hits < 3000, target + " does not go down");
			string shot = Active("Huoqiangshou_zidan");
			if (shot == null) Play.Do(Revive(), "wait 0.1");
			else Assert.Equal("trigger\n", Play.Do("hit " + shot + " " + target));
			hits++;
		}
		return hits;
	}

	/// <summary>When the house has fallen, its revive is bought.</summary>
	static string Revive() { return ParameterManager.nowHealth <= 0 ? "click BattleRevive/window/buyButton" : "show Player"; }

	/// <summary>
	/// Time goes on a tenth of a second at a time: each enemy on screen is shot down (or, when they
	/// are let be, the house is revived when it falls), and then what the step asks.
	/// </summary>
	static void Fight(float seconds, Action step = null, bool kill = true)
	{
		for (float t = 0; t < seconds && Host.sceneName == "Battle"; t += 0.1f)
		{
			foreach (GameObject e in kill ? ParameterManager.enemyArray.ToArray() : new GameObject[0])
			{
				EnemyData enemy = e.GetComponent<EnemyData>();
				if (e.GetComponent<Collider2D>().enabled && enemy.healthPoint > 0) Shoot(e.name, () => enemy.healthPoint <= 0 || !e.activeInHierarchy);
			}
			if (step != null) step();
			Play.Do(Revive(), "wait 0.1");
		}
	}

	[Fact]
	public void TheStoneGiantLiftsAndThrowsItsStoneAndFallsWhenFiveStonesAreBroken()
	{
		// Stage 1-12: the giant comes at 47 s.
		Start(0, 11, "itemType1", "Power", "item1", "9", "Gold", "50000");
		Fight(48);
		Boss_Shijuren giant = Of<Boss_Shijuren>("Boss_Shijuren001");
		Assert.Contains(giant.gameObject, ParameterManager.otherArray);
		// It walks in, runs back and lifts its stone, the part that can be hit.
		Fight(30, () => { if (giant.shitou.activeSelf) Assert.Equal("jushitou", giant.GetComponentInChildren<SkeletonAnimation>().state.ToString()); });
		// Its thrown stone has flown into the house.
		Assert.False(AchievementController.noHurt);
		int stones = 0;
		float score = ParameterManager.score;
		Fight(200, () =>
		{
			if (!giant.shitou.activeInHierarchy || !giant.shitou.GetComponent<Collider2D>().enabled) return;
			// The power potion and the musketeer's burst, whichever is ready.
			Play.Do(Cooling("1") ? "show" : "click item1", Of<BoxCollider>("centerBtn/CD").enabled ? "show" : "click centerBtn");
			Shoot("shitouTrigger", () => !giant.shitou.activeSelf);
			Assert.Equal(20000 - 4000 * ++stones, giant.healthPoint);
		});
		Assert.Equal(5, stones);
		Assert.True(ParameterManager.score >= score + 1000);
		Assert.False(giant.gameObject.activeSelf);
		Assert.DoesNotContain(giant.gameObject, ParameterManager.otherArray);
		Assert.Equal("Settlement", Host.sceneName);
		Assert.Equal(1, ParameterManager.isVictory);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheFortressShootsItsPartsAreRepairedAndFourShellsSentBackIntoItsGemBringItDown()
	{
		// Stage 2-11: the fortress comes at 50 s and rolls in to x 6.4. Its waves are let be; the house is revived when it falls.
		Start(1, 10, "Gold", "9000");
		while (Play.Find("Boss_Yaosai001") == null) Fight(1, null, false);
		Boss_Yaosai fort = Of<Boss_Yaosai>("Boss_Yaosai001");
		// Its crossbow and cannon fire once it stands.
		bool bolt = false;
		Fight(6, () => bolt |= Active("Boss2_nujian") != null, false);
		Assert.Equal(6.4f, fort.transform.position.x, 2);
		Assert.True(bolt);
		Assert.NotNull(Active("Boss2_paodan"));
		// The crossbow shot down is repaired after 10 s.
		Shoot("Zhongnu", () => fort.zhongnu.isDespawn);
		Play.Do("wait 0.1");
		Assert.Equal("siwang", fort.zhongnu.anim.state.ToString());
		Assert.True(fort.zhongnu.xiuli.activeSelf);
		Fight(10.2f, null, false);
		Assert.False(fort.zhongnu.isDespawn);
		Assert.True(fort.zhongnu.GetComponent<Collider2D>().enabled);
		// A shell hit by a shot flies back; into the gem it takes 5000.
		int health = fort.health;
		System.Collections.Generic.List<string> sent = new System.Collections.Generic.List<string>();
		Fight(40, () =>
		{
			string shell = Actives("Boss2_paodan").Where(o => o.GetComponent<Collider2D>().enabled).Select(o => o.name).Except(sent).FirstOrDefault();
			if (shell == null || fort.health <= 0) return;
			sent.Add(shell);
			Assert.Equal("trigger\n", Play.Do("hit " + Active("Huoqiangshou_zidan") + " " + shell));
			Assert.True(Of<Rigidbody2D>(shell).velocity.x > 0);
			Play.Do("hit " + shell + " baoshi");
			Assert.Equal(health -= 5000, fort.health);
			if (health > 0) return;
			// Beaten, it stops shooting at once, and rolls away.
			Play.Do("wait 0.05");
			Assert.Equal("siwang", fort.cheAnim.state.ToString());
			Assert.False(fort.IsInvoking("ZhongnuShoot") || fort.IsInvoking("HuopaoShoot"));
		}, false);
		Assert.Equal(4, sent.Count);
		Assert.False(fort.gameObject.activeSelf);
		Assert.Empty(ParameterManager.bossArray);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheWitchsBeamHeldOnTheFortressSendsBackAShellThatCrossesIt()
	{
		Start(1, 10, Team("Lianjinshi", "Huoqiangshou", "Monv").Concat(new[] { "Gold", "9000" }).ToArray());
		while (Play.Find("Boss_Yaosai001") == null) Fight(1, null, false);
		Boss_Yaosai fort = Of<Boss_Yaosai>("Boss_Yaosai001");
		Fight(6, null, false);
		// The beam aims where the screen is held (no command holds it): at the crossbow, for a few frames.
		Transform crossbow = fort.zhongnu.transform, beam = Play.Find("Monv_Laser_Mode1(Clone)").transform;
		ParameterManager.blank_Pos = crossbow.position;
		Play.Do("wait 0.1");
		GameObject shell = Actives("Boss2_paodan").First(o => o.GetComponent<Collider2D>().enabled);
		shell.transform.position = Vector3.Lerp(beam.position, crossbow.position, 0.5f);
		Play.Do("wait 0.02");
		Assert.True(shell.GetComponent<Rigidbody2D>().velocity.x > 0);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheGunshipsMissileFliesStraightAtItsMarkAboveTheHouse()
	{
		// Stage 2-7: the gunship comes at 40 s and fires from high above the house. Its waves are let be.
		Start(1, 6, "Gold", "9000");
		while (Active("Bullet_Feikongting_daodan") == null) Fight(0.1f, null, false);
		Transform missile = Play.Find(Active("Bullet_Feikongting_daodan")).transform;
		Vector3 from = missile.position, mark = ParameterManager.player.position + new Vector3(0, 4, 0);
		Play.Do("wait 0.5");
		Vector3 flown = missile.position - from, aim = mark - from;
		Assert.True(aim.y < -1 && flown.x < 0, "aim " + aim + ", flown " + flown);
		Assert.Equal(aim.y / aim.x, flown.y / flown.x, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheBlackDragonBreathesFireballsLaysFireFruitsAndFallsOpeningItsChest()
	{
		// Stage 3-11: the dragon comes at 55 s. Its waves are let be; the house is revived when it falls.
		Start(2, 10, "Gold", "20000", "itemType1", "Power", "item1", "9");
		while (Play.Find("Boss_Heiyanlong001") == null) Fight(1, null, false);
		Boss_Heiyanlong dragon = Of<Boss_Heiyanlong>("jinjing/body");
		Assert.Contains(dragon.gameObject, ParameterManager.bossArray);
		Fight(3.5f, null, false);
		Assert.Equal("feixing_yuanjing", Of<SkeletonAnimation>("yuanjing").state.ToString());
		// Hovering, it breathes a fireball; a hit on its bottom turns it up.
		while (Active("Boss_Heiyanlong_huoqiu") == null) Fight(0.1f, null, false);
		Assert.Equal("huoqiu", Of<SkeletonAnimation>("jinjing").state.ToString());
		Transform ball = Play.Find(Active("Boss_Heiyanlong_huoqiu")).transform;
		float z = ball.eulerAngles.z;
		Shoot(ball.name + "/bottom", () => ball.eulerAngles.z != z);
		Assert.Equal(z - 15, ball.eulerAngles.z, 3);
		// Then it lays a fire fruit that creeps at the house.
		while (Active("Boss_Heiyanlong_huolongguo") == null) Fight(0.1f, null, false);
		Transform fruit = Play.Find(Active("Boss_Heiyanlong_huolongguo")).transform;
		float x = fruit.position.x;
		Fight(2, null, false);
		Assert.True(fruit.position.x < x);
		// The potion and the musketeer's burst bring it down.
		Play.Do("click item1", "click centerBtn");
		Shoot("jinjing/body", () => dragon.isDespawn);
		Fight(2.5f, null, false);
		Assert.Equal("zhuiluo", Of<SkeletonAnimation>("yuanjing").state.ToString());
		Assert.Equal("dakai", Of<SkeletonAnimation>("baoxiang").state.ToString());
		Assert.NotNull(Active("GoldM"));
		Fight(3, null, false);
		Assert.False(Play.Find("EnemyPool").transform.Cast<Transform>().Any(t => t.name == "Boss_Heiyanlong001" && t.gameObject.activeSelf));
		Assert.DoesNotContain(dragon.gameObject, ParameterManager.bossArray);
		// What it left at the house bursts there; then nothing of the fight is left.
		Fight(20, null, false);
		Assert.Empty(ParameterManager.bossArray);
		Assert.Empty(Host.Errors);
	}
}
