/*
 * Exercises JsonManager directly: a read on a fresh folder fails but creates the file, and typed
 * values written out come back on the next read.
 */
using System.IO;
using Xunit;

public class SaveStoreTests
{
	[Fact]
	public void FirstReadWritesAFreshFileAndValuesComeBackAfterARestart()
	{
		TestEnv.FreshSave();
		string file = Path.Combine(TestEnv.SaveDir, "data.json");

		// False here means no save existed yet.
		Assert.False(JsonManager.JsonReader());
		Assert.True(File.Exists(file));

		JsonManager.SetInt("gold", 1200);
		JsonManager.SetString("user", "tester");
		JsonManager.SetFloat("BGMVolume", 0.25f);
		JsonManager.JsonWriter();

		Assert.True(JsonManager.JsonReader());
		Assert.Equal(1200, JsonManager.GetInt("gold"));
		Assert.Equal("tester", JsonManager.GetString("user"));
		Assert.Equal(0.25f, JsonManager.GetFloat("BGMVolume"));
		// Only inside another key: "gold".
		Assert.False(JsonManager.HasKey("old"));

		JsonManager.DeleteKey("user");
		Assert.False(JsonManager.HasKey("user"));
		// A deleted key falls back to the default that is passed in.
		Assert.Equal("none", JsonManager.GetString("user", "none"));
	}
}
