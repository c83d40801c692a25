/*
 * Two launch tests: a first run writes the save, builds the data tables and pools, and switches
 * from Start to Main at about two seconds; a second run reads a save edited between launches.
 */
using System.IO;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstLaunchWritesTheDefaultsBuildsPoolsAndOpensTheMenuAfterTwoSeconds()
	{
		Play.Launch(true);
		Assert.True(File.Exists(Play.SaveFile));
		Play.Do("wait 1.9");
		Assert.Equal("Start", Host.sceneName);
		Assert.Equal(9, ParameterManager.heroAttribute.Length);
		Assert.True(PoolManager.Pools["FloatingWindow"].prefabPools.ContainsKey("Floating_Message"));

		// The waits add up to 1.9 + 0.2 = 2.1 seconds, just past the two-second switch.
		Play.Do("wait 0.2");
		Assert.Equal("Main", Host.sceneName);
		Assert.NotNull(Play.Find("userBtn"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ASecondLaunchReadsTheSaveInsteadOfTheDefaults()
	{
		Play.ToMain(true);
		int defaultGold = ParameterManager.GetGold();
		Play.Do("click touristBtn", "quit");
		string saved = File.ReadAllText(Play.SaveFile), gold = "\"Gold\":\"" + defaultGold + "\"";
		Assert.Contains(gold, saved);
		// Only the Gold value changes, so reading 777 later proves the save was loaded.
		File.WriteAllText(Play.SaveFile, saved.Replace(gold, "\"Gold\":\"777\""));

		Play.ToMain(false);
		Assert.Equal(777, ParameterManager.GetGold());
		Assert.True(Play.Find("menuWindow").activeSelf);
	}
}
