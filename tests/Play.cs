using System.IO;
using System.Text.Json.Nodes;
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

	/// <summary>A launch to the main menu on the save a tourist's first run wrote, with the given key/value pairs set in it.</summary>
	public static void ToMainWith(params string[] pairs)
	{
		ToMain(true);
		Do("click touristBtn", "quit");
		Edit(pairs);
		ToMain(false);
	}

	/// <summary>Sets the given key/value pairs in the save file.</summary>
	public static void Edit(params string[] pairs)
	{
		JsonNode root = JsonNode.Parse(File.ReadAllText(SaveFile));
		for (int i = 0; i < pairs.Length; i += 2) root["data"][pairs[i]] = pairs[i + 1];
		File.WriteAllText(SaveFile, root.ToJsonString());
	}

	/// <summary>A key's value in the save file as it is now.</summary>
	public static string InSave(string key) { return (string)JsonNode.Parse(File.ReadAllText(SaveFile))["data"][key]; }

	/// <summary>A key's value in the save file, as the game writes it when it quits.</summary>
	public static string Saved(string key)
	{
		Do("quit");
		return InSave(key);
	}
}
