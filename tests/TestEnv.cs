using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestEnv
{
	/// <summary>The save folder every test starts from empty; set before the game reads it.</summary>
	public static readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	[ModuleInitializer]
	internal static void Init()
	{
		Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
		Environment.SetEnvironmentVariable("GAME_RANDOM_SEED", "7");
	}

	/// <summary>Empties the save folder.</summary>
	public static void FreshSave()
	{
		if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
		Directory.CreateDirectory(SaveDir);
	}
}
