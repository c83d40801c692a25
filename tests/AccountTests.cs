/*
 * Drives the game through scripted clicks, typing, key presses and waits to check its account
 * features against a local test server: registering, logging in, tourist play, switching users,
 * uploading progress and redeeming gift codes. Each test starts the game with Play.ToMain and
 * drives it with Play.Do. It then checks the result in the scene, the game's static managers, the
 * JSON save file or the server's own replies. The helpers read and write the save file's data
 * object to stand for earlier progress, and Resave strips fields from a server account to stand
 * for an older save.
 */
using System.IO;
using System.Text.Json.Nodes;
using GameServer;
using UnityEngine;
using Xunit;

public class AccountTests
{
	/// <summary>
	/// Play.Do with this command returns the text of the pop-up message pool, which the tests
	/// search for the expected message after an action.
	/// </summary>
	const string Floating = "show FloatingWindowPool";

	/// <summary>Registers name (password secret1) from the login choice; the menu opens.</summary>
	static void Register(string name)
	{
		// With no server running, the refusal test expects a connection-failure message here
		// instead of the menu.
		Play.Do("click userBtn", "type userInput " + name, "type passwordInput secret1", "click registBtn");
	}

	/// <summary>Sets save values (key, value, ...) in the save file, as progress played before.</summary>
	static void EditSave(params string[] pairs)
	{
		// The save's data object keeps values as strings, so numbers are given as text:
		// EditSave("Gold", "345") writes "Gold":"345". Arguments come in key, value pairs, and an
		// odd count runs past the end of the array.
		JsonNode save = JsonNode.Parse(File.ReadAllText(Play.SaveFile));
		for (int i = 0; i < pairs.Length; i += 2) save["data"][pairs[i]] = pairs[i + 1];
		File.WriteAllText(Play.SaveFile, save.ToJsonString());
	}

	static string Saved(string key)
	{
		// Gives null when data has no such key, because a missing JsonObject entry is null and
		// casting a null node to string gives null.
		return (string)JsonNode.Parse(File.ReadAllText(Play.SaveFile))["data"][key];
	}

	[Fact]
	public void RegisterMakesTheAccountWithTheLocalProgressAndOpensTheMenu()
	{
		using (Server server = TestServer.Start())
		{
			Play.ToMain(true);
			// The save is edited while the game is stopped, and ToMain(false) then starts it again
			// on the edited file.
			Play.Do("quit");
			EditSave("Gold", "345");
			Play.ToMain(false);
			Register("player1");
			Assert.True(Play.Find("menuWindow").activeSelf);
			Assert.Contains("注册成功", Play.Do(Floating));
			Assert.Equal("player1", Saved("username"));
			// The login reply holds the account's save, where the local "Gold" of 345 appears as
			// "gold", so registering is expected to upload the progress made before it.
			Assert.Contains("\"gold\":\"345\"", TestServer.Post(server, "users/login", "username", "player1", "password", "secret1"));
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void LoginBringsBackTheUploadedProgressAndARestartKeepsIt()
	{
		using (TestServer.Start())
		{
			Play.ToMain(true);
			Register("player1");
			Play.Do("quit");
			EditSave("Gold", "1234", "Ring", "7", "_Level", "1", "_Stage", "3", "_ScoreL0S0", "900", "_Role2", "1",
				"HuoqiangshouLevel", "5", "_House1", "1", "LevelScore0", "1", "LevelGet0", "1", "Helper", "6", "Manga", "2",
				"PhysicalValue", "60", "LevelHighScore", "900", "EndlessHighScore", "4321");
			Play.ToMain(false);
			Play.Do("click optionBtn", "click upLoadBtn", "wait 2.1");

			// This start uses ToMain(true), unlike the restart above, and the progress checked
			// after logging in is expected to come from the upload.
			Play.ToMain(true);
			Play.Do("click userBtn", "type userInput player1", "type passwordInput secret1", "click loginBtn", "wait 2.1");
			Assert.True(Play.Find("menuWindow").activeSelf);
			Assert.Equal("player1", Saved("username"));
			Assert.DoesNotContain("secret1", File.ReadAllText(Play.SaveFile));
			AssertProgress();

			Play.ToMain(false);
			AssertProgress();
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void AnOlderSaveWithoutStaminaLogsInAndOneThatCannotBeReadLeavesTheNextTryFree()
	{
		using (Server server = TestServer.Start())
		{
			Play.ToMain(true);
			Register("player1");
			// Strips the stamina fields from the server account, so the login below reads a save
			// without them and is expected to give a stamina of 50.
			Resave(server, "player1", "physicalValue", "physicalTime");
			Play.ToMain(true);
			Play.Do("click userBtn", "type userInput player1", "type passwordInput secret1", "click loginBtn", "wait 2.1");
			Assert.True(Play.Find("menuWindow").activeSelf);
			Assert.Equal(50, ParameterManager.physicalValue);
			Assert.Empty(Host.Errors);

			// Without enemyUnlock the login is expected to fail with exactly one logged
			// KeyNotFoundException, leave no WWWLoading pop-up, and still let a new register open
			// the menu.
			Resave(server, "player1", "enemyUnlock");
			Play.ToMain(true);
			Play.Do("click userBtn", "type userInput player1", "type passwordInput secret1", "click loginBtn", "wait 2.1");
			Assert.Contains("KeyNotFoundException", Assert.Single(Host.Errors));
			Assert.DoesNotContain("WWWLoading", Play.Do(Floating));
			// Only the name is retyped; the password field still holds secret1 from the failed
			// login.
			Play.Do("type userInput player2", "click registBtn");
			Assert.True(Play.Find("menuWindow").activeSelf);
		}
	}

	/// <summary>Puts the account's save back on the server without the given user fields, as an older game left it.</summary>
	static void Resave(Server server, string name, params string[] missing)
	{
		// Logs in through users/login to get the account's data object, removes the named keys
		// from its user object, and posts it back wrapped as {"data": ...} through users/savedata.
		JsonObject data = JsonNode.Parse(TestServer.Post(server, "users/login", "username", name, "password", "secret1"))["data"].AsObject();
		foreach (string key in missing) data["user"].AsObject().Remove(key);
		// DeepClone is needed because data already belongs to the parsed reply, and a JsonNode
		// that has a parent cannot be added to another object.
		TestServer.Post(server, "users/savedata", "username", name, "saveData", new JsonObject { ["data"] = data.DeepClone() }.ToJsonString());
	}

	static void AssertProgress()
	{
		Assert.Equal(1234, ParameterManager.gold);
		Assert.Equal(7, ParameterManager.ring);
		Assert.Equal(new[] { 1, 3 }, new[] { ParameterManager.levelUnlocked, ParameterManager.stageUnlocked });
		Assert.Equal(900, GameInfoManager.GetInstance().GetAllStageInfo()[0, 0].MaxScore);
		Assert.Equal(1, ParameterManager.roleUnlocked[2]);
		Assert.Equal(5, ParameterManager.heroAttribute[0].lv);
		Assert.Equal(1, ParameterManager.houseUnlocked[1]);
		Assert.Equal(new[] { 1, 1 }, new[] { AchievementSystem.levelValue[0], AchievementSystem.levelGet[0] });
		Assert.Equal(HelperManager.HelpState.End, HelperManager.state);
		Assert.Equal(2, HelperManager.manga);
		Assert.Equal(60, ParameterManager.physicalValue);
		Assert.Equal(new[] { 900, 4321 }, new[] { ParameterManager.levelHighScore, ParameterManager.endlessHighScore });
	}

	[Fact]
	public void TouristLoginSavesTempAndOpensTheMenu()
	{
		Play.ToMain(true);
		Play.Do("click touristBtn");
		Assert.True(Play.Find("menuWindow").activeSelf);
		Assert.Equal("temp", Saved("username"));
		Assert.Contains("用户名:游客", Play.Do("click optionBtn", "show userNameLabel"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AStoredUserSkipsTheLoginScreensOnTheNextStart()
	{
		using (TestServer.Start())
		{
			Play.ToMain(true);
			Register("player1");
			Play.ToMain(false);
			Assert.True(Play.Find("menuWindow").activeSelf);
			// With no login button, the stored username takes the start straight to the menu.
			Assert.Null(Play.Find("userBtn"));
			Assert.Contains("用户名:player1", Play.Do("click optionBtn", "show userNameLabel"));
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void SwitchUserWarnsARegisteredUserWhoCancelsOrConfirmsAndTakesATouristBackToTheLoginChoice()
	{
		using (TestServer.Start())
		{
			Play.ToMain(true);
			Register("player1");
			// chanceBtn is the switch-user button; for a registered user it first opens
			// changeWarning, and change_No closes it and keeps the same user.
			Play.Do("click optionBtn", "click chanceBtn");
			Assert.True(Play.Find("changeWarning").activeSelf);
			Assert.Contains("用户名:player1", Play.Do("click change_No", "show userNameLabel"));
			Assert.Null(Play.Find("changeWarning"));

			Play.Do("click chanceBtn", "click change_Yes");
			Assert.NotNull(Play.Find("userBtn"));
			Assert.Null(Play.Find("menuWindow"));
			Assert.Null(Play.Find("changeWarning"));
			// After confirming, a restart that keeps the save still shows the login choice, so
			// switching is expected to clear the stored user.
			Play.Do("quit");
			Play.ToMain(false);
			Assert.NotNull(Play.Find("userBtn"));
			Play.Do("click userBtn", "type userInput player1", "type passwordInput secret1", "click loginBtn", "wait 2.1");
			Assert.True(Play.Find("menuWindow").activeSelf);
			Assert.Equal("player1", Saved("username"));

			Play.ToMain(true);
			// A tourist gets no warning: the switch goes straight back to the login choice.
			Play.Do("click touristBtn", "click optionBtn", "click chanceBtn");
			Assert.NotNull(Play.Find("userBtn"));
			Assert.Null(Play.Find("menuWindow"));
			Assert.Null(Play.Find("optionWindow"));
			Assert.Null(Play.Find("changeWarning"));
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void UploadKeepsTheDataOnTheServerAndSavesAndShowsItsTime()
	{
		using (Server server = TestServer.Start())
		{
			Play.ToMain(true);
			Register("player1");
			Play.Do("click optionBtn", "click upLoadBtn", "wait 2.1");
			Assert.Contains("上传成功", Play.Do(Floating));
			string time = Saved("savedatatime");
			// The upload time is stored as yyyy-MM-dd HH:mm:ss, and the same text must appear in
			// saveTime_Label once Escape closes the option window and it is reopened.
			Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d$", time);
			Assert.Contains("saveTime_Label \"" + time + "\"", Play.Do("key Escape", "click optionBtn", "show optionWindow"));
			Assert.Contains("\"isNewUser\":\"1\"", TestServer.Post(server, "users/login", "username", "player1", "password", "secret1"));
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void AGiftCodeGrantsItsTypesGoldAndItemsWhichAreSaved()
	{
		using (TestServer.Start())
		{
			Play.ToMain(true);
			Register("player1");
			int gold = ParameterManager.gold;
			// LB01CODE01 is expected to give 5000 gold and to leave the first three item counts at
			// 2, 1 and 0.
			Play.Do("click optionBtn", "type giftInput LB01CODE01", "click giftBtn");
			Assert.Equal(gold + 5000, ParameterManager.gold);
			Assert.Equal(new[] { 2, 1, 0 }, new[] { ParameterManager.itemdatas[0].itemNum, ParameterManager.itemdatas[1].itemNum, ParameterManager.itemdatas[2].itemNum });
			Play.Do("quit");
			Assert.Equal((gold + 5000).ToString(), Saved("Gold"));
			Assert.Equal("2", Saved("item0"));
			Assert.Equal("1", Saved("item1"));
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void RegisterRefusesEmptyOrMalformedInputATakenNameAndNoServer()
	{
		// There is no using block here because the server is disposed partway through, to test a
		// register when it cannot be reached.
		Server server = TestServer.Start();
		TestServer.Post(server, "users", "username", "taken1", "password", "secret1");
		Play.ToMain(true);
		Play.Do("click userBtn");
		Assert.Contains("账号不能为空", Play.Do("click registBtn", Floating));
		// "ab" is under six characters, and the fourteen-character password below is over twelve;
		// both get the 6~12 length message.
		Assert.Contains("账号长度在6~12之间", Play.Do("type userInput ab", "click registBtn", Floating));
		Assert.Contains("密码不能为空", Play.Do("type userInput player1", "click registBtn", Floating));
		Assert.Contains("密码长度在6~12之间", Play.Do("type passwordInput 12345678901234", "click registBtn", Floating));
		// taken1 was registered directly on the server above, so this register must be refused as
		// an existing user.
		Assert.Contains("注册失败，用户已经存在", Play.Do("type userInput taken1", "type passwordInput secret1", "click registBtn", Floating));
		server.Dispose();
		Assert.Contains("服务器连接失败，请检查网络", Play.Do("type userInput player1", "click registBtn", Floating));
		Assert.True(Play.Find("loginWindow").activeSelf);
		Assert.False(JsonManager.HasKey("username"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LoginRefusesAWrongPasswordAnUnknownNameMalformedInputAndNoServer()
	{
		Server server = TestServer.Start();
		TestServer.Post(server, "users", "username", "taken1", "password", "secret1");
		Play.ToMain(true);
		Play.Do("click userBtn", "type userInput taken1");
		Assert.Contains("用户名密码不正确", Play.Do("type passwordInput secret2", "click loginBtn", Floating));
		Assert.Contains("用户名不存在", Play.Do("type userInput nobody1", "click loginBtn", Floating));
		// se-cret has seven characters, inside 6 to 12, yet is expected to get the length message,
		// so a hyphen is refused under that same message.
		Assert.Contains("密码长度在6~12之间", Play.Do("type passwordInput se-cret", "click loginBtn", Floating));
		server.Dispose();
		Assert.Contains("服务器连接失败，请检查网络", Play.Do("type userInput taken1", "type passwordInput secret1", "click loginBtn", Floating));
		Play.Do("wait 2.1");
		Assert.True(Play.Find("loginWindow").activeSelf);
		Assert.False(JsonManager.HasKey("username"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UploadAndGiftCodesRefuseTouristsEmptyBadUsedAndRepeatedTypeCodesAndNoServer()
	{
		Server server = TestServer.Start();
		Play.ToMain(true);
		Play.Do("click touristBtn", "click optionBtn");
		Assert.Contains("请先登陆", Play.Do("click upLoadBtn", Floating));
		Play.Do("wait 3");
		Assert.Contains("不能为空", Play.Do("click giftBtn", Floating));
		Assert.Contains("请先登陆", Play.Do("type giftInput LB01CODE01", "click giftBtn", Floating));

		Play.ToMain(true);
		Register("player1");
		Play.Do("click optionBtn");
		Assert.Contains("输入的卡号不对", Play.Do("type giftInput NOSUCHCODE", "click giftBtn", Floating));
		Play.Do("type giftInput LB01CODE01", "click giftBtn");
		// Gold is read after the first redeem, so every refusal below must leave it unchanged.
		int gold = ParameterManager.gold;
		Assert.Contains("该卡号已经使用过", Play.Do("click giftBtn", Floating));
		// LB01CODE02 is another code of the LB01 type, and it is expected to be refused as a type
		// already claimed.
		Assert.Contains("领取失败,此类型已经领过了", Play.Do("type giftInput LB01CODE02", "click giftBtn", Floating));
		Assert.Equal(gold, ParameterManager.gold);
		server.Dispose();
		Assert.Contains("服务器连接失败，请检查网络", Play.Do("type giftInput LB02CODE01", "click giftBtn", Floating));
		Assert.Equal(gold, ParameterManager.gold);
		Assert.Empty(Host.Errors);
	}
}
