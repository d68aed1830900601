using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The Night and Snow levels and the survival zones, each started from its map button (host
/// `PlayState LEVEL`), past the goal panel, and played. A won run flies with the game's immortal
/// developer key (GAME_CHEATS=1, C+M) until its first goal is reached, then completes the other two
/// tasks with the goal key (C+V); a lost run leaves the helicopter to the enemies.
/// </summary>
public class PlayNightSnowSurvivalTests
{
	const string Start = "wait 200; press Return; wait 120; ";

	/// <summary>
	/// Flies round in a circle with the movement keys, 25 frames in each of the eight directions,
	/// for the frames; every eight steps a screen, then Play on a goal panel (right, enter), which
	/// on the end screen is Next.
	/// </summary>
	static string Circle(int frames)
	{
		string[] steps = { "D", "DS", "S", "AS", "A", "AW", "W", "DW" };
		var script = new StringBuilder();
		for (int i = 1; frames > 0; i++, frames -= 25)
		{
			string keys = steps[i % steps.Length];
			script.Append(string.Concat(keys.Select(k => "down " + k + "; ")) + "wait 25; " + string.Concat(keys.Select(k => "up " + k + "; ")));
			if (i % 8 == 0)
				script.Append("screen; press RightArrow; press Return; ");
		}
		return script.ToString();
	}

	/// <summary>
	/// Immortal (C+M), aiming at the point (and shooting), round the circle, which plays the
	/// level's own goals; then the rest.
	/// </summary>
	static string Win(string circle, int tasksLeft, bool shoot = true)
	{
		return Start + "down C; press M; up C; mouse 290 150; " + (shoot ? "down Mouse0; " : "") + circle + Finish(tasksLeft);
	}

	/// <summary>
	/// A screen; the goal key (C+V) for the tasks left, each followed by a screen and Play (on the
	/// end screen, Next); a last screen.
	/// </summary>
	static string Finish(int tasksLeft)
	{
		const string next = "down C; press V; up C; wait 200; screen; press RightArrow; press Return; wait 120; ";
		return "screen; " + string.Concat(Enumerable.Repeat(next, tasksLeft)) + "wait 200; screen";
	}

	const string Lose = Start + "wait 1500; screen";

	static (string won, string lost) PlayBoth(string level, string win, string lose = Lose)
	{
		Task<string> lost = Task.Run(() => Play(level, lose));
		return (Play(level, win), lost.Result);
	}

	static string Play(string level, string script)
	{
		using (var run = new GameRun())
		{
			run.Env["GAME_CHEATS"] = "1";
			return run.Play(script, "PlayState " + level);
		}
	}

	/// <summary>
	/// A run played as a person watching the screen: after the first lines, every six frames the
	/// screen is read, the aim put on the target sprite and the helicopter flown at it (the
	/// propellers hit what they touch), until the text shows or the frames are used; then the last
	/// lines.
	/// </summary>
	static string PlayChasing(string level, string first, string target, string until, int frames, string last)
	{
		using (var run = new GameRun())
		{
			run.Env["GAME_CHEATS"] = "1";
			var output = new StringBuilder();
			using (Process game = run.Start("PlayState " + level))
			{
				var error = game.StandardError.ReadToEndAsync();
				void Send(string lines) => game.StandardInput.Write(lines.Replace("; ", "\n") + "\n");
				var held = new HashSet<char>();
				Send(first);
				for (int i = 0; i < frames; i += 6)
				{
					Send("wait 6; screen");
					var screen = new StringBuilder();
					string line;
					while ((line = game.StandardOutput.ReadLine()) != null && line != "end screen")
						screen.AppendLine(line);
					output.Append(screen).AppendLine("end screen");
					if (screen.ToString().Contains("text \"" + until))
						break;
					Match aim = Regex.Match(screen.ToString(), "sprite " + target + " at (-?[0-9]+) (-?[0-9]+)");
					Match self = Regex.Match(screen.ToString(), @"sprite SpritePlayerChopper1\[0\] at (-?[0-9]+) (-?[0-9]+)");
					if (!aim.Success || !self.Success)
						continue;
					int dx = int.Parse(aim.Groups[1].Value) - int.Parse(self.Groups[1].Value);
					int dy = int.Parse(aim.Groups[2].Value) - int.Parse(self.Groups[2].Value);
					var keys = new HashSet<char>();
					if (Math.Abs(dx) > 10)
						keys.Add(dx > 0 ? 'D' : 'A');
					if (Math.Abs(dy) > 10)
						keys.Add(dy > 0 ? 'S' : 'W');
					Send("mouse " + aim.Groups[1].Value + " " + aim.Groups[2].Value + "; "
						+ string.Concat(held.Except(keys).Select(k => "up " + k + "; ")) + string.Concat(keys.Except(held).Select(k => "down " + k + "; ")));
					held = keys;
				}
				Send(string.Concat(held.Select(k => "up " + k + "; ")) + last);
				game.StandardInput.Close();
				output.Append(game.StandardOutput.ReadToEnd()).Append(error.Result);
				game.WaitForExit();
			}
			return output.ToString();
		}
	}

	static string[] Screens(string output) => output.Split("\nscene ").Skip(1).ToArray();

	/// <summary>
	/// The won run shows the goal it played to: a later task's goal text, on a screen from before
	/// the goal key is used. Its end screen shows the mission completed with its three
	/// stars (a main mission's first star is its key), and Next goes back to the map; the lost run
	/// ends failed with none.
	/// </summary>
	static void AssertWonAndLost((string won, string lost) runs, int tasksLeft, string playedGoal, int keys = 1)
	{
		Assert.DoesNotContain("Exception", runs.won);
		Assert.DoesNotContain("Exception", runs.lost);
		string[] won = Screens(runs.won);
		Assert.Contains(won.Take(won.Length - 1 - tasksLeft), screen => screen.Contains("text \"" + playedGoal));
		AssertEndScreen(won.First(screen => screen.Contains("SpriteEndMessage")), true, 3, keys);
		Assert.StartsWith("LevelSelectionScreen", won.Last());
		AssertEndScreen(Screens(runs.lost).Last(), false, 0, 0);
	}

	static void AssertEndScreen(string screen, bool won, int stars, int keys)
	{
		Assert.StartsWith("PlayState", screen);
		Assert.Contains("sprite " + (won ? "SpriteEndMessage1" : "SpriteEndMessage2"), screen);
		Assert.Contains("text \"" + stars + "\" at 125 ", screen);
		Assert.Contains("text \"" + keys + "\" at 235 ", screen);
	}

	/// <summary>
	/// Every level starts without an exception and its script puts its enemies on the screen.
	/// </summary>
	[Fact]
	public void EveryLevelStartsWithItsEnemies()
	{
		var levels = new Dictionary<string, string>
		{
			{ "LevelNightTutorialGasDeflecting", "SpriteEnemyNukeTargetGasShield" },
			{ "LevelNightShieldGases", "SpriteEnemyTankSpreadshot" },
			{ "LevelNightZepelinsAndMIGs", "SpriteZeppelin" },
			{ "LevelNightSavingAlliasFromPoisonOnBridge", "SpritePoisonNukeTank" },
			{ "LevelNightShieldsAndAlliasSpawningOnRandomSides", "SpriteEnemyLaserSubmarineArmored" },
			{ "LevelNightSideMissionPoisonTrucksOnly", "SpritePoisonNukeTank" },
			{ "LevelNightSideMissionHideAndAttackThroughLotsOfShieldGas", "SpriteEnemySoldierBasicShoots" },
			{ "LevelNightBossZepelin", "SpriteEnemyZepelinBoss3" },
			{ "LevelSnowGunAliens", "SpriteEnemyBoss2PartGun" },
			{ "LevelSnowAliensAndAllias", "SpriteEnemyBoss2Part" },
			{ "LevelSnowAlienWalls", "SpriteEnemySoldierAlien" },
			{ "LevelSnowNukesAndTowers", "SpriteTeslaTower" },
			{ "LevelSnowTurrets", "SpriteFireTower" },
			{ "LevelSnowBoss1", "SpriteBoss1" },
			{ "LevelSnowSideMissionKillItWithFire", "SpriteFireTower" },
			{ "LevelSnowSideMissionPoisonStructures", "SpriteEnemyBoss2PartCounterPoison" },
			{ "LevelSnowFinalBoss", "SpriteEnemyFinalBoss2Part" },
			{ "LevelSurvivalZone1", "Sprite(Enemy|BasicTank)" },
			{ "LevelSurvivalZone2", "Sprite(Enemy|NukeTank|AirPlane|PoisonNukeTank)" },
			{ "LevelSurvivalZone3", "Sprite(Enemy|ShieldGas|BasicTank)" },
			{ "LevelSurvivalZone4", "Sprite(Enemy|TeslaTower|NukeTank)" },
		};
		var outputs = new ConcurrentDictionary<string, string>();
		Parallel.ForEach(levels.Keys, new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount }, level =>
		{
			outputs[level] = Play(level, Start + "down C; press M; up C; down Mouse0; " + Circle(400) + "screen");
		});
		foreach (KeyValuePair<string, string> level in levels)
		{
			string output = outputs[level.Key];
			Assert.False(output.Contains("Exception"), level.Key + ":\n" + output);
			string[] screens = Screens(output);
			Assert.True(screens.Last().StartsWith("PlayState"), level.Key);
			Assert.True(screens.Any(screen => Regex.IsMatch(screen, "sprite " + level.Value)), level.Key + " shows no " + level.Value);
		}
	}

	/// <summary>
	/// Kill all: twenty planes, zeppelins and trucks shot down; the next task is deflecting bullets.
	/// </summary>
	[Fact]
	public void KillAllIsWonAndLost()
	{
		AssertWonAndLost(PlayBoth("LevelNightZepelinsAndMIGs", Win(Circle(3600), 2)), 2, "DEFLECT BULLETS");
	}

	/// <summary>
	/// Survive 18 seconds without shooting, then 24 without the overdrive; the last task is the
	/// score. The lost run shoots, so it never survives long enough.
	/// </summary>
	[Fact]
	public void SurviveIsWonAndLost()
	{
		AssertWonAndLost(PlayBoth("LevelNightShieldGases", Win(Circle(4500), 1, false), Start + "down Mouse0; wait 1500; screen"), 1, "SCORE\\n100000 POINTS");
	}

	/// <summary>
	/// Save the allies by flying over them; the next task saves them without the overdrive.
	/// </summary>
	[Fact]
	public void SaveTheAlliesIsWonAndLost()
	{
		AssertWonAndLost(PlayBoth("LevelNightShieldsAndAlliasSpawningOnRandomSides", Win(Circle(3600), 2)), 2, "SAVE THE ALLIES<COLOR=#B80000>\\nWITHOUT USING OVERDRIVE");
	}

	/// <summary>
	/// A side mission played through: the soldiers destroyed with the propellers, then the poison
	/// gas blown away, then the score; its three stars are trophies, with no key.
	/// </summary>
	[Fact]
	public void PropellerKillsAndPoisonGasAreWonAndLost()
	{
		AssertWonAndLost(PlayBoth("LevelNightSideMissionHideAndAttackThroughLotsOfShieldGas", Win(Circle(5000), 1)), 1, "SCORE\\n100000 POINTS", 0);
	}

	/// <summary>
	/// Kill the boss: the zeppelin chased and hit with the propellers; its first goal unlocks a
	/// mission, and the next task is the armored zeppelin.
	/// </summary>
	[Fact]
	public void KillTheBossIsWonAndLost()
	{
		Task<string> lost = Task.Run(() => Play("LevelNightBossZepelin", Lose));
		string won = PlayChasing("LevelNightBossZepelin", Start + "down C; press M; up C; down Mouse0", "SpriteEnemyZepelinBoss3", "New mission unlocked!", 3000,
			"screen; press RightArrow; press Return; wait 120; " + Finish(2));
		AssertWonAndLost((won, lost.Result), 2, "DESTROY THE ARMORED ZEPELINO");
	}

	/// <summary>
	/// The final boss, built of its parts, chased to its heart and hit until it dies: its goal is
	/// reached, a mission unlocks and the next task is its armored kind.
	/// </summary>
	[Fact]
	public void FinalBossDiesWhenItsHeartIsDestroyed()
	{
		string output = PlayChasing("LevelSnowFinalBoss", Start + "down C; press M; up C; down Mouse0", "SpriteEnemyFinalBoss2PartHeart", "New mission unlocked!", 3000, "wait 120; screen");
		Assert.DoesNotContain("Exception", output);
		Assert.Contains("sprite SpriteEnemyFinalBoss2PartNormal", output);
		Assert.Contains("text \"New mission unlocked!", output);
		Assert.Contains("text \"DESTROY THE ARMORED ALIEN OMEGA", output);
	}

	/// <summary>
	/// A survival zone has no last task: its run ends when the lives run out, and the end screen
	/// counts what it won. A task completed with the goal key, then played immortal and shooting (a
	/// star is counted when points come in), then left to the enemies: failed, with a star. Left alone
	/// from the start: failed, with none. Both go on past any goal panel until the lives are gone.
	/// </summary>
	[Fact]
	public void SurvivalZoneEndsWithTheTasksItWon()
	{
		string play = string.Concat(Enumerable.Repeat("wait 300; screen; press Return; ", 6));
		string script = Start + "down C; press V; up C; wait 200; press RightArrow; press Return; down C; press M; up C; mouse 290 150; down Mouse0; "
			+ Circle(1200) + "up Mouse0; down C; press M; up C; " + play;
		(string won, string lost) runs = PlayBoth("LevelSurvivalZone1", script, Start + play);
		Assert.DoesNotContain("Exception", runs.won);
		Assert.DoesNotContain("Exception", runs.lost);
		string end = Screens(runs.won).First(screen => screen.Contains("SpriteEndMessage"));
		Assert.Contains("sprite SpriteEndMessage2", end);
		Assert.DoesNotContain("text \"0\" at 125 ", end);
		AssertEndScreen(Screens(runs.lost).First(screen => screen.Contains("SpriteEndMessage")), false, 0, 0);
	}
}
