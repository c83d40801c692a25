using System.IO;
using System.Text;
using Player;
using UnityEngine;

/// <summary>Drives the game as a player does: a launch, then typed commands.</summary>
static class Play
{
	public static string SaveFile { get { return Path.Combine(TestEnv.SaveDir, "data.json"); } }

	/// <summary>Launches the game, on a fresh save folder or on what the last run left.</summary>
	public static void Launch(bool freshSave)
	{
		if (freshSave) TestEnv.FreshSave();
		Game.Launch();
	}

	/// <summary>Launches and waits until the main menu is open.</summary>
	public static void ToMain(bool freshSave)
	{
		Launch(freshSave);
		Do("wait 2.1");
	}

	public static string Do(params string[] commands)
	{
		StringBuilder output = new StringBuilder();
		foreach (string command in commands) output.Append(Game.Command(command));
		return output.ToString();
	}

	public static GameObject Find(string name) { return Game.Find(name); }
}
