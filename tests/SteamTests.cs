using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class SteamTests
{
	/// <summary>
	/// The Steam user from the settings signs in once, by its account id and persona name, and
	/// stays signed in past the 8 s retry time while the game goes on to the map.
	/// </summary>
	[Fact]
	public void SteamUserSignsInOnceWithTheScoreServer()
	{
		using (var server = new ScoreServerRun())
		using (var run = new GameRun())
		{
			run.Env["SCORE_SERVER_URL"] = server.Url;
			run.Env["STEAM_USER_ID"] = "76561198000000042";
			run.Env["STEAM_USER_NAME"] = "Ace";
			string output = run.Play("wait 1260; press Return; wait 60; screen");
			Assert.Contains("scene LevelSelectionScreen", output);
			lock (server.Lines)
				Assert.Equal(new[] { "AuthAndUpdateInfo uid=39734314 name=Ace platform=9" },
					server.Lines.Select(line => line.Substring(0, line.IndexOf(" iid="))));
		}
	}

	/// <summary>
	/// With no server answering, the sign-in fails and is sent again every 8 s (at 0, 8 and 16 s of
	/// a 22 s run) while the game goes on.
	/// </summary>
	[Fact]
	public void SignInIsRetriedEveryEightSecondsWithoutTheServer()
	{
		using (var run = new GameRun())
		{
			string output = run.Play("wait 1260; press Return; wait 60; screen");
			Assert.Contains("scene LevelSelectionScreen", output);
			Assert.Equal(3, output.Split('\n').Count(line => line.StartsWith("Request failed")));
		}
	}

	/// <summary>
	/// A mission with 3 trophies unlocks its score mode on the map, and an achievement whose store
	/// failed earlier is sent again there: both are stored on Steam and saved as unlocked.
	/// </summary>
	[Fact]
	public void AchievementsMetOnTheMapAreStoredAndSaved()
	{
		using (var run = new GameRun())
		{
			string save = Path.Combine(run.DataDir, "test_data_165.txt");
			Directory.CreateDirectory(run.DataDir);
			File.WriteAllText(save, "{" + Int("HIGHSCORE_TROPHIES_COUNTLevelDesertPlanesTanksSoldiers", 3) + ","
				+ Int("HIGHSCORE_TROPHIES_COUNT_LASTLevelDesertPlanesTanksSoldiers", 3) + ","
				+ Int("ACHIEVEMENT_FORCE_UNLOCKACHIEVEMENT_ZHANG", 1) + "}");
			string output = run.Play("wait 60; press Return; wait 60; screen");
			Assert.Contains("Steam achievement stored: ACHIEVEMENT_SCORE_MODE_UNLOCKED", output);
			Assert.Contains("Steam achievement stored: ACHIEVEMENT_ZHANG", output);
			Assert.DoesNotContain("Exception", output);
			JsonNode saved = JsonNode.Parse(File.ReadAllText(save));
			Assert.Equal(1, (int)saved["ACHIEVEMENT_UNLOCKEDACHIEVEMENT_SCORE_MODE_UNLOCKED"]["value"]);
			Assert.Equal(1, (int)saved["ACHIEVEMENT_UNLOCKEDACHIEVEMENT_ZHANG"]["value"]);
			Assert.Equal(0, (int)saved["ACHIEVEMENT_FORCE_UNLOCKACHIEVEMENT_ZHANG"]["value"]);
		}
	}

	static string Int(string tag, int value) => "\"" + tag + "\": {\"type\": \"System.Int32\", \"value\": " + value + "}";
}
