using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// A mission's end: the end screen, the progress it saves, score mode and the score server.
/// </summary>
public class ProgressTests
{
	const string ScoreLevel = "LevelDesertPlanesTanksSoldiers";
	// The eight key directions of one round flown around the middle of the field.
	static readonly string[] Round = { "RightArrow", "RightArrow DownArrow", "DownArrow", "DownArrow LeftArrow", "LeftArrow", "LeftArrow UpArrow", "UpArrow", "UpArrow RightArrow" };

	/// <summary>
	/// The first mission played to its end (a round over the ring of soldiers; immortal by the
	/// developer key C+M, the special held while the drones chase; the running soldiers sliced) shows its score, 3 stars, 1 key and 2
	/// trophies; Next goes to the map. After a restart the map shows the key and trophies on its
	/// card and, once the key's award is claimed, opens the second mission.
	/// </summary>
	[Fact]
	public void AFinishedMissionIsOnTheMapAfterARestart()
	{
		using (var run = new GameRun())
		{
			run.Env["GAME_CHEATS"] = "1";
			string play = "wait 120; press Return; wait 200; down C; press M; up C; down UpArrow; wait 20; up UpArrow; wait 20; " + Rounds(25, 25, 25, 22)
				+ string.Concat(Enumerable.Repeat("press Return; wait 9; ", 8)) + "down Space; " + Rounds(25, 25, 25, "press Return; ") + "up Space; "
				+ Rounds(25, "press Return; ") + Rounds(25, 25, 25, 25, 25) + "wait 200; screen; press RightArrow; wait 5; press Return; wait 90; screen";
			string[] screens = run.Play(play, "PlayState LevelDesertTutorialKillingSoldiers").Split("end screen");
			Assert.Contains("sprite SpriteEndMessage1 ", screens[0]);
			Assert.Matches("text \"Score: [1-9]\\d*\"", screens[0]);
			Assert.Equal(new[] { "3", "1", "2", "0" }, Rewards(screens[0]));
			Assert.Contains("scene LevelSelectionScreen", screens[1]);

			string map = run.Play("wait 60; press Return; wait 500; press Return; wait 120; press Return; wait 150; press Return; wait 300; screen");
			Assert.Single(Regex.Matches(map, "sprite SpriteLSSlotKey\\[1\\] "));
			Assert.Equal(2, Regex.Matches(map, "sprite SpriteLSSlotTrophy\\[1\\] ").Count);
			var locks = Regex.Matches(map, "sprite SpriteNewLock at (-?\\d+) 234 ").Select(m => m.Groups[1].Value).ToList();
			Assert.Equal(new[] { "LevelDesertTutorialKillingSoldiers", "LevelDesertTutorialShootingEnemiesWhileDeflecting" },
				Regex.Matches(map, "sprite screenshot_(\\w+) at (-?\\d+) ").Where(m => !locks.Contains(m.Groups[2].Value)).Select(m => m.Groups[1].Value));
		}
	}

	/// <summary>
	/// Score mode starts at the saved best step (score 100000, next target 150000) and reads the
	/// board; with its one life gone the run's score is sent, and Retry starts again with that
	/// score read back from the server as the player's row.
	/// </summary>
	[Fact]
	public void ScoreModeSendsTheRunsScoreAndReadsItBack()
	{
		using (var server = new ScoreServerRun())
		using (var run = new GameRun())
		{
			run.Env["SCORE_SERVER_URL"] = server.Url;
			FinishWithThreeStars(run);
			string[] screens = run.Play("wait 150; screen; " + UntilTheEnd + "press LeftArrow; wait 5; press Return; wait 120; screen",
				"PlayState " + ScoreLevel + " ScoreMode").Split("end screen");
			Assert.Contains("text \"100000\"", screens[0]);
			string score = Regex.Match(screens[1], "text \"Score: (\\d+)\"").Groups[1].Value;
			Assert.Contains("text \"New record!\"", screens[1]);
			Assert.Contains("scene PlayState", screens[2]);
			Assert.Matches("text \"#1\" at .*\ntext \"Player\" at .*\ntext \"" + score + "\" at ", screens[2]);
			lock (server.Lines)
			{
				string[] lines = server.Lines.Select(line => Regex.Replace(line, " (uid|board)=\\S+", "")).ToArray();
				Assert.Equal(new[] { "GetUsersForNextTask2 current=90000 target=150000 rank=1", "PostScore score=" + score + " new=True",
					"GetUsersForNextTask2 current=" + score + " target=150000 rank=1" }, lines.Where(line => !line.StartsWith("Auth")));
			}
		}
	}

	/// <summary>
	/// Without the server the score-mode run goes on with the local board: it ends, Next goes to
	/// the map, and the local board holds the run's score at the rank saved for the level.
	/// </summary>
	[Fact]
	public void WithoutTheServerAScoreRunEndsOnTheLocalBoard()
	{
		using (var run = new GameRun())
		{
			FinishWithThreeStars(run);
			string output = run.Play(UntilTheEnd + "press RightArrow; wait 5; press Return; wait 90; screen", "PlayState " + ScoreLevel + " ScoreMode");
			string[] screens = output.Split("end screen");
			int score = int.Parse(Regex.Match(screens[0], "text \"Score: (\\d+)\"").Groups[1].Value);
			Assert.Contains("scene LevelSelectionScreen", screens[1]);
			Assert.Contains("Request failed - Not authenticated.", output);
			JsonObject save = Save(run);
			Assert.Equal(score, (int)save["TOTAL_SCORE" + ScoreLevel]["value"]);
			JsonNode player = save["leaderboardName " + ScoreLevel]["value"].AsArray().Single(result => (string)result["playerName"] == "Player");
			Assert.Equal(score, (int)player["score"]);
			Assert.Equal((int)player["rank"], (int)save["LEVEL_RANK" + ScoreLevel]["value"]);
		}
	}

	/// <summary>
	/// On a fresh save the level's score mode is still locked: started by name in score mode it does
	/// not start, and the map stays open.
	/// </summary>
	[Fact]
	public void ALockedScoreModeDoesNotStart()
	{
		using (var run = new GameRun())
		{
			string output = run.Play("wait 60; screen", "PlayState " + ScoreLevel + " ScoreMode");
			Assert.Contains("Score mode of " + ScoreLevel + " is locked", output);
			Assert.Contains("scene LevelSelectionScreen", output);
			Assert.DoesNotContain("Exception", output);
		}
	}

	// Closes the goal panel, then waits while the enemies take the one life of score mode.
	static readonly string UntilTheEnd = "wait 200; " + string.Concat(Enumerable.Repeat("press Return; wait 20; ", 8)) + "wait 1000; screen; ";

	/// <summary>
	/// Rounds of the given lengths (frames per direction), each step after the given command.
	/// </summary>
	static string Rounds(params object[] lengths)
	{
		string before = lengths.OfType<string>().FirstOrDefault() ?? "";
		return string.Concat(lengths.OfType<int>().SelectMany(frames => Round.Select(keys =>
			before + string.Concat(keys.Split(' ').Select(key => "down " + key + "; ")) + "wait " + frames + "; " + string.Concat(keys.Split(' ').Select(key => "up " + key + "; ")))));
	}

	/// <summary>
	/// The end screen's star, key, trophy and crown counts, by their icons.
	/// </summary>
	static string[] Rewards(string screen) => new[] { "Star", "Key", "Trophy", "Crown" }
		.Select(icon => Regex.Match(screen, "sprite SpriteMapUI" + icon + "Icon at \\S+ \\S+ size \\S+ \\S+\\ntext \"(\\d+)\"").Groups[1].Value).ToArray();

	/// <summary>
	/// The save a three-star finish of the score level leaves (Game.saveProgress, the third task's
	/// step): its key and two trophies, step 3 reached at a target of 100000, a best score of 90000.
	/// </summary>
	static void FinishWithThreeStars(GameRun run)
	{
		run.Play("wait 1");
		JsonObject save = Save(run);
		foreach ((string tag, int value) in new[] { ("FINISHED", 1), ("HIGHSCORE_KEYS_COUNT", 1), ("HIGHSCORE_TROPHIES_COUNT", 2),
			("MAX_SURVIVAL_LEVEL_REACHED", 3), ("MAX_SURVIVAL_SCORETARGET_ACHIEVED", 100000), ("TOTAL_SCORE", 90000) })
			save[tag + ScoreLevel] = new JsonObject { ["type"] = typeof(int).AssemblyQualifiedName, ["value"] = value };
		File.WriteAllText(Path.Combine(run.DataDir, "test_data_165.txt"), save.ToJsonString());
	}

	static JsonObject Save(GameRun run) => JsonNode.Parse(File.ReadAllText(Path.Combine(run.DataDir, "test_data_165.txt"))).AsObject();
}
