using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>The tutorials (first battle, score, buy and upgrade, formation) and their saved states.</summary>
public class TeachTests
{
	/// <summary>A first run writes the save; the given key/value pairs go into it; the next launch is at the main menu.</summary>
	static void Saved(params string[] pairs)
	{
		Play.ToMainWith(pairs);
	}

	/// <summary>The value of a key in the save, as the game writes it when it quits.</summary>
	static string Save(string key) { return Play.Saved(key); }

	/// <summary>Each line takes two taps on the continue button: one shows it whole, the next goes on.</summary>
	static string Lines(int lines)
	{
		for (int i = 0; i < 2 * lines; i++) Play.Do("click continueBtn");
		return Play.Do("wait 0.1");
	}

	static string Said() { return Play.Do("show textLabel"); }

	static string Active(string prefix)
	{
		GameObject go = Host.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name.StartsWith(prefix));
		return go == null ? null : go.name;
	}

	/// <summary>The stage 1-1 won, as the battle leaves the settlement.</summary>
	static void WinFirstStage()
	{
		ParameterManager.nowLevelId = 0;
		ParameterManager.nowStageId = 0;
		ParameterManager.isVictory = 1;
		ParameterManager.nowHealth = ParameterManager.playerHealth;
		Application.LoadLevel("Settlement");
		Play.Do("wait 0.1", "click selectButton", "wait 0.1");
	}

	[Fact]
	public void TheFirstTutorialRunsItsStepsInOrderAndEndsInSelectSceneWithStateFirstBattle()
	{
		Play.ToMain(true);
		Play.Do("click touristBtn", "click gameStartBtn", "wait 0.1", "click yes", "click yes", "click yes", "wait 1");
		Assert.Equal("Teach", Host.sceneName);
		// The house walks in, the guard after it: three lines; then the house goes back and the skeletons come.
		Play.Do("wait 8.5");
		Assert.Contains("弄坏城门的家伙！站住！\"\n  textName \"卫兵\"", Said());
		Assert.Null(Play.Find("battleWindow"));
		Lines(3);
		Assert.NotNull(Play.Find("battleWindow"));
		Play.Do("wait 9");
		Assert.Contains("这么快就遇到魔物了啊", Said());
		Lines(2);
		// The eggplant fights now: all twelve skeletons fall, the tenth opens the stone lesson once.
		Play.Do("wait 3");
		for (int i = 1; i <= 12; i++) Assert.Equal("trigger\n", Play.Do("hit Qiezi Teach_Kulou#" + i));
		Play.Do("wait 3");
		Assert.Null(Play.Find("Teach_Kulou"));
		Assert.Contains("点击头上的灯泡标志就收集到魔石", Said());
		Assert.Null(Play.Find("SkillPoint"));
		Lines(1);
		Assert.NotNull(Play.Find("col0"));
		// The stone flies to the counter; the rocket soldier comes, and the musketeer's skill is forced.
		Play.Do("tap SkillPoint", "wait 4");
		Assert.Contains("skillPoint_Label \"X1\"", Play.Do("show battleWindow"));
		Assert.Contains("危险，快点我的技能！", Said());
		Lines(1);
		Assert.NotNull(Play.Find("col1"));
		Play.Do("click centerSkillBtn", "wait 1");
		Assert.Equal(0, ParameterManager.skillPoint);
		EnemyData rocket = Play.Find("Teach_Huojianbing").GetComponent<EnemyData>();
		while (rocket.healthPoint > 0) Assert.Equal("trigger\n", Play.Do("hit " + Active("Huoqiangshou_zidan") + " Teach_Huojianbing"));
		Play.Do("wait 6");
		Assert.Null(Play.Find("Teach_Huojianbing"));
		Assert.Contains("耳朵都快被震聋了呢", Said());
		Lines(1);
		// The stone giant wakes, walks in, lifts its stone and throws it at the house.
		Play.Do("wait 20");
		Assert.Equal(600, ParameterManager.nowHealth);
		Assert.Contains("受伤了，该吃药了！", Said());
		Lines(1);
		Play.Do("click itemButton", "wait 0.1");
		Assert.Equal(1000, ParameterManager.nowHealth);
		Assert.Contains("item1Num_Label \"1\"", Play.Do("show itemButton"));
		Assert.Contains("满血了", Said());
		Lines(1);
		// The last wave: the archers' arrows break the house; three closing lines, then the stage select.
		Play.Do("wait 40");
		Assert.Contains("又坏了啊？", Said());
		Lines(3);
		Assert.Equal("SelectScene", Host.sceneName);
		Assert.Equal(HelperManager.HelpState.FirstBattle, HelperManager.state);
		Assert.Null(Play.Find("Manga1(Clone)"));
		Assert.Empty(Host.Errors);
		Assert.Equal(new[] { "1", "1" }, new[] { Save("Helper"), Save("Manga") });
	}

	[Fact]
	public void AfterTheFirstWinTheScoreLessonLeadsToTheAchievementWhoseRewardMovesItOn()
	{
		Saved("Helper", "1", "Manga", "1");
		WinFirstStage();
		Assert.Equal("SelectScene", Host.sceneName);
		Assert.Contains("快要顶不住了啊", Said());
		Lines(2);
		Assert.Equal("Achievement", Host.sceneName);
		Assert.Equal(HelperManager.HelpState.Score, HelperManager.state);
		Assert.Contains("要获得新的屋女首先要完成特定的成就。", Said());
		Lines(1);
		Assert.NotNull(Play.Find("ScoreTeach/col"));
		Play.Do("click 000AchievementButton(Clone)/lingqu");
		Assert.Null(Play.Find("ScoreTeach/col"));
		Assert.Equal(HelperManager.HelpState.BuyHero, HelperManager.state);
		Assert.Equal(1, ParameterManager.unlocked[1]);
		// The reward window closed, two more lines and back to the stage select, where the buy lesson starts.
		Play.Do("click windowBtn");
		Assert.Contains("这样就解锁了我的购买权限了", Said());
		Lines(2);
		Assert.Equal("SelectScene", Host.sceneName);
		Assert.Contains("作为主角，本大人可是“无价”的哦。", Said());
		Assert.Empty(Host.Errors);
		Assert.Equal("3", Save("Helper"));
	}

	[Fact]
	public void TheBuyLessonHiresTheAlchemistFreeAndTheUpgradeLessonLevelsHer()
	{
		Saved("Helper", "3", "Manga", "1", "_Stage", "1", "_RoleUnLock1", "1", "Gold", "23");
		Play.Do("click gameStartBtn", "wait 0.1");
		Lines(2);
		Assert.NotNull(Play.Find("col0"));
		Play.Do("click upgradeBtn", "wait 0.1");
		Assert.Null(Play.Find("col0"));
		Assert.Contains("快点击向右箭头", Said());
		Lines(1);
		Assert.NotNull(Play.Find("col1"));
		// The right arrow shows the alchemist, at no price this time.
		Play.Do("click nextButton");
		Assert.Null(Play.Find("col1"));
		Assert.Contains("heroPriceLabel \"0\"", Play.Do("show buyHeroButton"));
		Assert.Contains("这次我是雇主所以就不收费了", Said());
		Lines(1);
		Assert.NotNull(Play.Find("col2"));
		Play.Do("click buyHeroButton");
		Assert.Equal(1, ParameterManager.roleUnlocked[1]);
		Assert.Equal(HelperManager.HelpState.UpgradeHero, HelperManager.state);
		Assert.Contains("锵锵锵，悠悠闪亮登场", Said());
		Lines(2);
		Assert.Equal(2023, ParameterManager.GetGold());
		Assert.NotNull(Play.Find("col3"));
		Play.Do("click levelUpButton");
		Assert.Null(Play.Find("col3"));
		Assert.Equal(HelperManager.HelpState.SecondBattle, HelperManager.state);
		Assert.Empty(Host.Errors);
		Assert.Equal(new[] { "5", "2", "1623" }, new[] { Save("Helper"), Save("LianjinshiLevel"), Save("Gold") });
	}

	[Fact]
	public void TheFormationLessonRefusesTheStartWithoutChargingUntilAHeroIsPlacedThenEnds()
	{
		Saved("Helper", "5", "Manga", "1", "_Stage", "1", "_Role1", "1");
		ParameterManager.nowLevelId = 0;
		ParameterManager.nowStageId = 1;
		Application.LoadLevel("Battle");
		Play.Do("wait 0.1");
		Assert.Contains("首先，把我放在1楼的位置吧！", Said());
		Lines(1);
		Assert.NotNull(Play.Find("SecondTeachManager/col0"));
		Assert.NotNull(Play.Find("SecondTeachManager/col1"));
		Play.Do("click gameStartButton", "wait 0.1");
		Assert.Contains("请先上阵英雄再开始游戏", Play.Do("show FloatingWindowPool"));
		Assert.Equal(50, ParameterManager.physicalValue);
		Assert.Equal(GameState.Start, GameManager.gameState);

		// The alchemist to the bottom spot: the markers close and the last three lines end the lessons.
		Play.Do("click HeroButton(Clone)/bottom#2");
		Assert.Equal("Lianjinshi", ParameterManager.bottomHeroName);
		Assert.Null(Play.Find("SecondTeachManager/col0"));
		Assert.Null(Play.Find("SecondTeachManager/col1"));
		Assert.Contains("屋子上最多可以放3个屋女哦", Said());
		Lines(3);
		Assert.Equal(HelperManager.HelpState.End, HelperManager.state);
		Play.Do("click gameStartButton", "wait 0.1");
		Assert.Equal(47, ParameterManager.physicalValue);
		Assert.Equal(GameState.Running, GameManager.gameState);
		Assert.Empty(Host.Errors);
		Assert.Equal("6", Save("Helper"));
	}

	[Fact]
	public void ALessonStateIsSavedAndARestartResumesItOnItsOwnScreenOnlyWhileTheFirstStageIsTheLastWon()
	{
		// The first tutorial left before its end: the manga is read, the stage start opens it again.
		Play.ToMain(true);
		Play.Do("click touristBtn", "click gameStartBtn", "wait 0.1", "click yes", "click yes", "click yes", "wait 1", "quit");
		Play.ToMain(false);
		Play.Do("click gameStartBtn", "wait 0.1");
		Assert.Null(Play.Find("Manga1(Clone)"));
		Play.Do("click stage1", "wait 0.1", "click gameStartBtn", "wait 1");
		Assert.Equal("Teach", Host.sceneName);

		// The score lesson left in SelectScene starts again there; left for the achievements, it waits there.
		Saved("Helper", "1", "Manga", "1", "_Stage", "1");
		Play.Do("click gameStartBtn", "wait 0.1");
		Assert.Contains("快要顶不住了啊", Said());
		Saved("Helper", "2", "Manga", "1", "_Stage", "1");
		Play.Do("click gameStartBtn", "wait 0.1");
		Assert.Null(Play.Find("textLabel"));
		Play.Do("click backBtn", "wait 0.1", "click achiBtn", "wait 0.1");
		Assert.Contains("要获得新的屋女首先要完成特定的成就。", Said());

		// With a later stage won the menu and formation lessons stay silent.
		Saved("Helper", "3", "Manga", "1", "_Stage", "2");
		Play.Do("click gameStartBtn", "wait 0.1", "click upgradeBtn", "wait 0.1");
		Assert.Null(Play.Find("textLabel"));
		Saved("Helper", "5", "Manga", "1", "_Stage", "2");
		Application.LoadLevel("Battle");
		Play.Do("wait 0.1");
		Assert.Null(Play.Find("SecondTeachManager/textLabel"));
		Assert.Empty(Host.Errors);
	}
}
