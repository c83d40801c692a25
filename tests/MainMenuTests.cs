/*
 * Drives the main menu through Play's typed commands and checks what reaches the save file, the
 * options window and the host. It covers volume and music settings across a relaunch, how Escape
 * handles the quit and option windows, and the scene each menu button asks for.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void VolumesAndMusicOffAreSavedAndShownAgainAfterARestart()
	{
		Play.ToMain(true);
		Play.Do("click touristBtn", "click optionBtn");
		Assert.Contains("<Main_BGMon>", Play.Do("show bgmControl"));
		// Clicking bgmControl switches music off, which the save records as SoundMute 1; the quit
		// is what writes the file.
		Play.Do("set bgmValue 0.3", "set seValue 0.6", "click bgmControl", "quit");
		string saved = File.ReadAllText(Play.SaveFile);
		Assert.Contains("\"BGMVolume\":\"0.3\"", saved);
		Assert.Contains("\"SoundMute\":\"1\"", saved);

		Play.ToMain(false);
		string options = Play.Do("click optionBtn", "show optionWindow");
		Assert.Contains("bgmControl <Main_BGMoff>", options);
		Assert.Contains("bgmValue = 0.30", options);
		Assert.Contains("seValue = 0.60", options);
		Assert.True(SoundManager.instance.GetSoundMute());
	}

	[Fact]
	public void EscapeOpensAndClosesTheQuitWindowOrClosesOptionsAndYesQuitsWithTheSaveWritten()
	{
		Play.ToMain(true);
		Play.Do("click touristBtn", "key Escape");
		Assert.True(Play.Find("quitWindow").activeSelf);
		Play.Do("key Escape");
		Assert.Null(Play.Find("quitWindow"));

		Play.Do("click optionBtn", "key Escape");
		Assert.Null(Play.Find("optionWindow"));
		Assert.Null(Play.Find("quitWindow"));

		// The second Escape, with options already closed, opens the quit window; deleting the save
		// first proves that quit_Yes itself writes it.
		Play.Do("click optionBtn", "set seValue 0.4", "key Escape", "key Escape");
		File.Delete(Play.SaveFile);
		Play.Do("click quit_Yes");
		Assert.True(Host.quitRequested);
		Assert.Contains("\"SEVolume\":\"0.4\"", File.ReadAllText(Play.SaveFile));
	}

	[Fact]
	public void MenuButtonsAskForTheirScenes()
	{
		Play.ToMain(true);
		Play.Do("click touristBtn", "click bookBtn", "wait 0.1");
		Assert.Equal("Book", Host.sceneName);
		Play.Do("click backButton", "wait 0.1", "click achiBtn", "wait 0.1");
		Assert.Equal("Achievement", Host.sceneName);
		Play.Do("click backBtn", "wait 0.1", "click scoreBtn", "wait 0.1");
		Assert.Equal("Score", Host.sceneName);
		Play.Do("click backBtn", "wait 0.1", "click storeBtn");
		// The store opens as a window inside Main rather than as a scene of its own.
		Assert.NotNull(Play.Find("StoreUI(Clone)"));
		Assert.Equal("Main", Host.sceneName);
	}
}
