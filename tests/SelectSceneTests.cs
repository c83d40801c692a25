/*
 * Drives SelectScene from edited saves: each ToSelect runs a tourist's first launch, writes the
 * given keys into its save and relaunches into SelectScene, so every case starts from a known
 * save. The tests then click, press Escape and read back labels, ParameterManager state and the
 * save file. They cover chapter stars and locks, carried items, the way to Teach or Battle, the
 * gold and endless entries, hero and house upgrades, stamina and the manga. Unlike Play.Saved,
 * Saved here reads the file as it stands, without a quit.
 */
using System;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

public class SelectSceneTests
{
	/// <summary>A first run writes the save; the given key/value pairs go into it; the next launch opens SelectScene.</summary>
	static void ToSelect(params string[] save)
	{
		Play.ToMainWith(save);
		Play.Do("click gameStartBtn", "wait 0.1");
	}

	static void Edit(params string[] pairs) { Play.Edit(pairs); }

	static string Saved(string key) { return Play.InSave(key); }

	/// <summary>A time as the save holds it: year to second, comma separated.</summary>
	static string When(DateTime t)
	{
		return t.Year + "," + t.Month + "," + t.Day + "," + t.Hour + "," + t.Minute + "," + t.Second;
	}

	static bool Star(string stage, int n)
	{
		// True when the given star sprite of a stage button is drawn; if Find returns no object,
		// the call throws.
		return Play.Find(stage + "/star" + n).GetComponent<UISprite>().enabled;
	}

	[Fact]
	public void ChaptersShowStarSumsAndLocksAndEachUnlockedStageOpensItsWindow()
	{
		// _Level 1 and _Stage 2 point at chapter 2; the _Star keys give chapter 1 3 + 2 = 5 stars
		// and chapter 2 one, and the _Score and _Hit keys fill stage 1-2's window.
		ToSelect("_Level", "1", "_Stage", "2", "_StarL0S0", "3", "_StarL0S1", "2", "_StarL1S0", "1", "_ScoreL0S1", "1234", "_HitL0S1", "56");
		Assert.Equal("SelectScene", Host.sceneName);
		string chapters = Play.Do("show chapters");
		Assert.Contains("chapter2 (on)", chapters);
		Assert.Contains("chapter1 (off)\n    StarNumber \"5\"", chapters);
		Assert.Contains("chapter2 (on)\n    StarNumber \"1\"", chapters);
		Assert.Contains("chapter3 (off)\n    Lock", chapters);
		// Chapter 2's stage 1 shows the single star from _StarL1S0.
		Assert.True(Star("stage1", 1) && !Star("stage1", 2));

		// Chapter 2 is the unlocked one: stages up to 3 open, 4 not.
		Play.Do("click stage4");
		Assert.Null(Play.Find("selectWindow"));
		Play.Do("click stage3");
		Assert.Contains("levelName \"2-3\"", Play.Do("show selectWindow"));
		Play.Do("key Escape", "click chapter3");
		// Clicking the locked chapter 3 leaves the selected chapter index at 1.
		Assert.Equal(1, ParameterManager.nowLevelId);

		// Chapter 1 is cleared up to its end; its stars replace chapter 2's.
		Play.Do("click chapter1", "click stage12");
		Assert.Contains("levelName \"1-12\"", Play.Do("show selectWindow"));
		Assert.Contains("consumedLabel \"6\"", Play.Do("show selectWindow"));
		Play.Do("key Escape", "click stage2");
		string window = Play.Do("show selectWindow");
		Assert.Contains("levelName \"1-2\"", window);
		Assert.Contains("scoreLabel \"1234\"", window);
		Assert.Contains("comboLabel \"56\"", window);
		Assert.Contains("consumedLabel \"3\"", window);
		// The window shows stage 1-2's two saved stars and not a third.
		Assert.True(Play.Find("stars/star2").GetComponent<UISprite>().enabled && !Play.Find("stars/star3").GetComponent<UISprite>().enabled);
		// The stage buttons now show chapter 1's stars: 3 for stage 1 and 2 for stage 2.
		Assert.True(Star("stage1", 3) && Star("stage2", 2) && !Star("stage2", 3));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AtMostTwoItemsAreCarriedAndTheChoiceComesBackAfterARestart()
	{
		ToSelect();
		Play.Do("click stage1", "wait 0.1");
		// The grid lists the health item first, switched on, with none in stock.
		Assert.Contains("(on)\n    itemSprite <Item_Health>\n    numLabel \"0\"", Play.Do("show grid"));
		// With two items already on, a third one opens the warning and stays off.
		Play.Do("click ItemButton(Clone)#3");
		Assert.NotNull(Play.Find("warningWindow"));
		Assert.Contains("(off)\n    itemSprite <Item_CDSpeed>", Play.Do("show grid"));
		// Closing the warning, switching health off and then CDSpeed on leaves Power and CDSpeed
		// carried; the quit writes them to the save.
		Play.Do("click warningWindow", "click ItemButton(Clone)#1", "click ItemButton(Clone)#3", "quit");
		Assert.Null(Play.Find("warningWindow"));
		Assert.Equal("Power", Saved("itemType1"));
		Assert.Equal("CDSpeed", Saved("itemType2"));

		// One item left: it alone comes back, once.
		Play.ToMain(false);
		Play.Do("click gameStartBtn", "wait 0.1", "click stage1", "wait 0.1");
		// Relaunching restores both choices, in their saved order.
		Assert.Equal(new[] { ItemType.Power, ItemType.CDSpeed }, ParameterManager.itemToggles);
		// Switching CDSpeed off and quitting saves the one choice that remains.
		Play.Do("click ItemButton(Clone)#3", "quit");
		Play.ToMain(false);
		Play.Do("click gameStartBtn", "wait 0.1", "click stage1", "wait 0.1");
		string grid = Play.Do("show grid");
		Assert.Contains("(on)\n    itemSprite <Item_Power>", grid);
		// Splitting on the marker yields one more piece than it has occurrences, so this checks
		// that exactly one item is on.
		Assert.Equal(1, grid.Split("(on)").Length - 1);
		Assert.Equal(new[] { ItemType.Power }, ParameterManager.itemToggles);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StartGoesThroughLoadingToTheTeachSceneFirstAndToBattleAfterTheTutorial()
	{
		ToSelect();
		// Without Helper and Manga keys the tutorial has not run, so the start leads through
		// Loading toward Teach.
		Play.Do("click stage1", "wait 0.1", "click gameStartBtn", "wait 0.1");
		Assert.Equal("Loading", Host.sceneName);
		Assert.Empty(Host.Errors);
		Play.Do("wait 0.6");
		// The host either builds Teach or logs that it has no builder and stays on Loading; both
		// count as success here.
		Assert.True(Host.sceneName == "Teach" || Host.Log.Contains("The scene Teach has no builder yet: it stays on Loading."));

		// Helper 1 and Manga 1 mark the tutorial and first manga as done, so the same start heads
		// for Battle.
		ToSelect("Helper", "1", "Manga", "1");
		Play.Do("click stage1", "wait 0.1", "click gameStartBtn", "wait 0.1");
		Assert.Equal("Loading", Host.sceneName);
		Assert.Empty(Host.Errors);
		Play.Do("wait 0.6");
		Assert.True(Host.sceneName == "Battle" || Host.Log.Contains("The scene Battle has no builder yet: it stays on Loading."));
	}

	[Fact]
	public void GoldStageAndEndlessShowTheirLocksUntilOpenedThenLoadTheirStages()
	{
		ToSelect();
		// On a fresh save each entry is locked: clicking shows a floating message, the buttons
		// show what unlocks them, and qidaiBtn gives its own message.
		Play.Do("click goldStageBtn", "click endlessBtn", "click qidaiBtn", "wait 0.1");
		string shown = Play.Do("show");
		Assert.Contains("timeLabel \"通过1-6解锁\"", shown);
		Assert.Contains("endlessScore \"通过1-12解锁\"", shown);
		Assert.Contains("scoreMess \"通过1-6解锁\"", shown);
		Assert.Contains("scoreMess \"通过1-12解锁\"", shown);
		Assert.Contains("scoreMess \"暂未开放\"", shown);

		// _Stage 6 opens the gold entry, but a saved time five hours ahead keeps it on cooldown;
		// the check stops before the seconds of the countdown, since they keep ticking.
		ToSelect("_Stage", "6", "GoldStageTime", When(DateTime.Now.AddHours(5)));
		Play.Do("wait 0.1", "click goldStageBtn", "wait 0.1");
		Assert.Contains("timeLabel \"还差:4:59:", Play.Do("show goldStageBtn"));
		Assert.Contains("scoreMess \"时间还没到，请稍等\"", Play.Do("show FloatingWindowPool"));

		// _Level 1 opens endless, a gold time an hour past opens the gold entry, and the saved
		// high score appears on the endless button.
		ToSelect("_Level", "1", "EndlessHighScore", "777", "GoldStageTime", When(DateTime.Now.AddHours(-1)));
		Assert.Contains("timeLabel \"可以进入\"", Play.Do("show goldStageBtn"));
		Assert.Contains("endlessScore \"最高分： 777\"", Play.Do("show endlessBtn"));
		Play.Do("click goldStageBtn", "wait 0.1");
		Assert.Equal("Loading", Host.sceneName);
		// The gold stage is marked by stage id -2, and endless by -1 below.
		Assert.Equal(-2, ParameterManager.nowStageId);
		Play.Do("wait 0.6");
		ToSelect("_Level", "1");
		Play.Do("click endlessBtn", "wait 0.1");
		Assert.Equal("Loading", Host.sceneName);
		Assert.Equal(-1, ParameterManager.nowStageId);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HeroesAreBoughtAndLevelledHousesLevelledModesChosenAndAllIsKeptAfterARestart()
	{
		// Gold 5000 and 100 rings pay for every purchase below; _RoleUnLock1 is what lets the hero
		// at index 1 be bought with gold.
		ToSelect("Gold", "5000", "Ring", "100", "_RoleUnLock1", "1", "_Mode10", "1");
		Play.Do("click upgradeBtn", "wait 0.1");
		Assert.Contains("heroName <HuoqiangshouName>", Play.Do("show heroUpgrade"));
		// Choosing Mode2 for the first hero changes the power shown and is kept as ExtendMode1
		// after the restart.
		Play.Do("click Mode2");
		Assert.Contains("powerLabel \"61\"", Play.Do("show heroUpgrade"));

		Play.Do("click nextButton", "click buyHeroButton");
		string before = Play.Do("show heroUpgrade");
		Assert.Contains("heroName <LianjinshiName>", before);
		Assert.Contains("skillPowerUpLabel \"128\"", before);
		Play.Do("click levelUpButton");
		string after = Play.Do("show heroUpgrade");
		Assert.Contains("lvLabel \"2\"", after);
		// The preview of 128 shown before the level-up becomes the skill power at level 2.
		Assert.Contains("skillPowerLabel \"128\"", after);
		// The third heroine is bought with rings and starts in Mode1.
		Play.Do("click nextButton", "click rmbBuyHeroButton");
		Assert.Contains("Mode1 (on)\n      ModeSprite <Monvmode1>", Play.Do("show heroUpgrade"));

		Play.Do("click houseTab", "wait 0.1");
		Assert.Contains("skillForceUpLabel \"11%\"", Play.Do("show houseUpgrade"));
		Play.Do("click levelUpButton");
		string house = Play.Do("show houseUpgrade");
		Assert.Contains("houseLevel \"2\"", house);
		Assert.Contains("skillForceLabel \"11%\"", house);
		// On the super-combo tab the level-up button and price are gone; they return with the hero
		// tab.
		Play.Do("click superComboTab", "wait 0.1", "click nextButton");
		Assert.Contains("scName <ShijianName>", Play.Do("show superComboUpgrade"));
		Assert.Null(Play.Find("levelUpButton"));
		Assert.Null(Play.Find("upMoney"));
		Play.Do("click heroTab", "wait 0.1");
		Assert.NotNull(Play.Find("levelUpButton"));
		Assert.NotNull(Play.Find("upMoney"));
		Assert.Empty(Host.Errors);

		Play.Do("quit");
		Play.ToMain(false);
		// 5000 less 400, which is the alchemist's level 1 to 2 as the lesson test also sees, less
		// 1000 more spent here; rings drop from 100 to 20.
		Assert.Equal(5000 - 400 - 1000, ParameterManager.GetGold());
		Assert.Equal(20, ParameterManager.ring);
		// The range takes the first three unlock flags, so all three heroes are now owned.
		Assert.Equal(new[] { 1, 1, 1 }, ParameterManager.roleUnlocked[..3]);
		Assert.Equal(2, ParameterManager.heroAttribute[1].lv);
		Assert.Equal(2, ParameterManager.houseAttribute[0].lv);
		Assert.Equal(AttackMode.ExtendMode1, ParameterManager.heroMessage[0].mode);

		// A level-up gives the power that the same level gives when it is rebuilt, as the window shows it.
		HeroAttribute alchemist = ParameterManager.heroAttribute[1];
		// The power after LevelUp(0) must equal what Init computes afresh for the same level.
		alchemist.LevelUp(0);
		float levelled = alchemist.power;
		alchemist.Init();
		Assert.Equal(alchemist.power, levelled);
	}

	[Fact]
	public void UpgradeRefusesALockedHeroShortGoldShortRingsAndTheTopLevel()
	{
		// Gold 100 is too little for any upgrade and HuoqiangshouLevel 10 is the top level, so the
		// first hero shows no level-up button or price.
		ToSelect("Gold", "100", "HuoqiangshouLevel", "10", "_RoleUnLock2", "1");
		Play.Do("click upgradeBtn", "wait 0.1");
		Assert.Null(Play.Find("levelUpButton"));
		Assert.Null(Play.Find("upMoney"));
		Assert.Contains("lvLabel \"10\"", Play.Do("show heroUpgrade"));

		// Heroine 1 has no achievement yet; heroine 2 has, but costs more than there is.
		Play.Do("click nextButton", "click buyHeroButton", "click nextButton", "click buyHeroButton", "click rmbBuyHeroButton",
			"click houseTab", "wait 0.1", "click levelUpButton", "wait 0.1");
		// The three refusals each leave their own floating message.
		string warnings = Play.Do("show FloatingWindowPool");
		Assert.Contains("scoreMess \"英雄未解锁，请完成成就\"", warnings);
		Assert.Contains("scoreMess \"您的魔法戒指不足\"", warnings);
		Assert.Contains("scoreMess \"您的金币不足\"", warnings);
		// Nothing was spent, bought or levelled.
		Assert.Equal(100, ParameterManager.GetGold());
		Assert.Equal(new[] { 1, 0, 0 }, ParameterManager.roleUnlocked[..3]);
		Assert.Equal(1, ParameterManager.houseAttribute[0].lv);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheUpgradeLessonReopenedAfterARestartLevelsTheHeroineItShows()
	{
		// Helper 4 reopens the upgrade lesson at launch, and the lesson shows the alchemist.
		ToSelect("Helper", "4", "Manga", "1", "_Stage", "1", "_Role1", "1", "Gold", "5000");
		Assert.Contains("heroName <LianjinshiName>", Play.Do("show heroUpgrade"));
		Play.Do("click levelUpButton", "quit");
		// Only the alchemist's level is written, and her level-up from 1 to 2 costs 400 gold.
		Assert.Equal("2", Saved("LianjinshiLevel"));
		// A key that was never written reads back as null.
		Assert.Null(Saved("HuoqiangshouLevel"));
		Assert.Equal("4600", Saved("Gold"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StaminaComesBackEachThreeMinutesAndIsBoughtWithRings()
	{
		// A PhysicalTime one minute ahead is read as the next point's due time, so stamina stays
		// at 40 of 50.
		ToSelect("PhysicalValue", "40", "PhysicalTime", When(DateTime.Now.AddMinutes(1)), "Ring", "5");
		Assert.Contains("physicalValue_Label \"40/50\"", Play.Do("show physicalValue"));
		// Moving that time two seconds into the past makes the next update grant one point and
		// restart the three-minute countdown, which then shows 2:5x.
		ParameterManager.physicalTime = DateTime.Now.AddSeconds(-2);
		Play.Do("wait 0.1");
		Assert.Contains("physicalValue_Label \"41/50\"", Play.Do("show physicalValue"));
		Assert.Contains("physicalTime_Label \"2:5", Play.Do("show physicalValue"));

		// A ring purchase adds 50 even above the cap of 50 and costs 4 of the 5 rings; the second
		// purchase, with 1 ring left, is refused.
		Play.Do("click buyBtn", "click yesBtn", "wait 0.1");
		Assert.Contains("physicalValue_Label \"91/50\"", Play.Do("show physicalValue"));
		Assert.Equal(1, ParameterManager.ring);
		Play.Do("click buyBtn", "click yesBtn", "wait 0.1");
		Assert.Contains("scoreMess \"您的魔法戒指不足\"", Play.Do("show FloatingWindowPool"));
		// The refused purchase left stamina at 91.
		Assert.Equal("91", Saved("PhysicalValue"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void StaminaCatchesUpAtLaunchForTheTimeAwayEvenAfterADay()
	{
		// With the saved time read as the next due point, one point comes then and three more in
		// the 10 min 20 s since, so 10 + 4 = 14.
		ToSelect("PhysicalValue", "10", "PhysicalTime", When(DateTime.Now.AddMinutes(-10).AddSeconds(-20)));
		Assert.Equal(14, ParameterManager.physicalValue);
		// A day away would give far more points, but stamina stops at 50.
		ToSelect("PhysicalValue", "10", "PhysicalTime", When(DateTime.Now.AddDays(-1).AddMinutes(-3)));
		Assert.Equal(50, ParameterManager.physicalValue);
	}

	[Fact]
	public void TheMangaOpensAtItsChapterTurnsItsPagesOrIsLeftAndIsMarkedRead()
	{
		// Left by its no button: read, the first tutorial skipped, back to SelectScene.
		ToSelect();
		Play.Do("click no", "wait 0.1");
		Assert.Equal(1, HelperManager.manga);
		Assert.Equal(HelperManager.HelpState.FirstBattle, HelperManager.state);
		Assert.Equal("SelectScene", Host.sceneName);
		Assert.Null(Play.Find("Manga1(Clone)"));


		ToSelect();
		Assert.Contains("mangaTexture <Manga1_1>", Play.Do("show Manga1(Clone)"));
		// Each yes turns a page: two turns reach page 3, and a third finishes the manga and starts
		// the first battle through Loading.
		Play.Do("click yes", "click yes");
		Assert.Contains("mangaTexture <Manga1_3>", Play.Do("show Manga1(Clone)"));
		Play.Do("click yes", "wait 0.1");
		Assert.Equal(1, HelperManager.manga);
		Assert.Equal("Loading", Host.sceneName);

		// Read again from its button after the tutorial: nothing changes, back to SelectScene.
		ToSelect("Helper", "1", "Manga", "1");
		// With Helper 1 and Manga 1 set, the manga no longer opens by itself.
		Assert.Null(Play.Find("Manga1(Clone)"));
		// Reading it through from mangaBtn returns to SelectScene rather than going on to Loading.
		Play.Do("click mangaBtn", "click yes", "click yes", "click yes", "wait 0.1");
		Assert.Equal(1, HelperManager.manga);
		Assert.Equal("SelectScene", Host.sceneName);
		Assert.Null(Play.Find("Manga1(Clone)"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void EscapeClosesTheUpgradeWindowThenTheStageWindowThenGoesToMainAsBackDoes()
	{
		ToSelect();
		// Escape closes the innermost window first: here the upgrade window, which leaves the
		// stage window open.
		Play.Do("click stage1", "click upgradeBtn", "wait 0.1", "key Escape");
		Assert.Null(Play.Find("UpgradeUI(Clone)"));
		Assert.NotNull(Play.Find("selectWindow"));
		Play.Do("key Escape");
		Assert.Null(Play.Find("selectWindow"));
		// A third Escape, with nothing open, goes back to Main, as backBtn does below.
		Play.Do("key Escape", "wait 0.1");
		Assert.Equal("Main", Host.sceneName);
		Play.Do("click gameStartBtn", "wait 0.1", "click backBtn", "wait 0.1");
		Assert.Equal("Main", Host.sceneName);
		Assert.Empty(Host.Errors);
	}
}
