using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The Desert and Jungle levels and LevelTestingWeapons, each started from its map button (host
/// `PlayState LEVEL`), past the goal panel, and played to the end screen.
/// </summary>
public class PlayDesertJungleTests
{
	/// <summary>
	/// The goal panel's Play, then the helicopter's flight in.
	/// </summary>
	const string Start = "wait 200; press Return; wait 300; ";

	/// <summary>
	/// One lap and a half round the tutorial's ring of soldiers, flown with the movement keys.
	/// </summary>
	const string Ring = "D:16 DS:16 S:8 AS:16 A:24 AW:24 W:24 DW:24 D:24 DS:24 S:24 AS:24 A:24 AW:24 -:30";

	/// <summary>
	/// Steps "KEYS:FRAMES": the keys of the step are held (the others let go) for its frames.
	/// </summary>
	static string Fly(string steps)
	{
		var script = new StringBuilder();
		string held = "";
		foreach (string step in steps.Split(' '))
		{
			string[] parts = step.Split(':');
			string keys = parts[0] == "-" ? "" : parts[0];
			foreach (char key in held.Where(k => !keys.Contains(k)))
				script.Append("up " + key + "; ");
			foreach (char key in keys.Where(k => !held.Contains(k)))
				script.Append("down " + key + "; ");
			script.Append("wait " + parts[1] + "; ");
			held = keys;
		}
		return script.ToString();
	}

	static string LastScreen(string output) => output.Substring(output.LastIndexOf("scene "));

	static void AssertEndScreen(string screen, bool won, int stars, int keys, int trophies)
	{
		Assert.Contains("sprite " + (won ? "SpriteEndMessage1" : "SpriteEndMessage2"), screen);
		Assert.Contains("text \"" + stars + "\" at 125 ", screen);
		Assert.Contains("text \"" + keys + "\" at 235 ", screen);
		Assert.Contains("text \"" + trophies + "\" at 345 ", screen);
	}

	/// <summary>
	/// The enemies of a level that spawns at random from its enemy sets.
	/// </summary>
	const string Mixed = "SpriteEnemy|SpriteBasicTank|SpriteAirPlane";

	/// <summary>
	/// Every level starts without an exception and its script puts its enemies (or allies, or
	/// the bullets to deflect) on the screen.
	/// </summary>
	[Fact]
	public void EveryLevelStartsWithItsEnemies()
	{
		var levels = new Dictionary<string, string>
		{
			{ "LevelDesertTutorialKillingSoldiers", "SpriteEnemySoldierKamikazeDoesntShoot" },
			{ "LevelDesertTutorialShootingEnemiesWhileDeflecting", "SpriteEnemyBasicCamera" },
			{ "LevelDesertTutorialBulletDeflectingAgainstBoss", "SpriteSideBullet1" },
			{ "LevelDesertPlanesTanksSoldiers", Mixed },
			{ "LevelDesertTanksGroups", Mixed },
			{ "LevelDesertPlanesTanksAliens", Mixed },
			{ "LevelDesertSideMissionLotsOfSoldiers", Mixed },
			{ "LevelDesertBossMamoothTank", "SpriteEnemyTankBoss1" },
			{ "LevelJungleTutorialSavingAllias", "SpriteAlly" },
			{ "LevelJungleTutorialScoreAndCombo", "SpriteNukeTankCharge" },
			{ "LevelJungleSubmarines", Mixed },
			{ "LevelJungleSavingAlliasOnNukeTrucksBridge", "SpriteAlly" },
			{ "LevelJungleSavingAlliasThatConstanlySpawnOnBottomOfScreen", "SpriteAlly" },
			{ "LevelJungleSideMissionNukeTrucksOnly", "SpriteNukeTankCharge" },
			{ "LevelJungleSideMissionShieldSubmarinesAndShieldedSoldiers", Mixed },
			{ "LevelJungleBossBigSubmarine", "SpriteEnemyLaserSubmarineBoss2" },
			{ "LevelTestingWeapons", "SpriteEnemyTargetTutorial2Boss" },
		};
		var outputs = new ConcurrentDictionary<string, string>();
		Parallel.ForEach(levels.Keys, new ParallelOptions { MaxDegreeOfParallelism = Environment.ProcessorCount }, level =>
		{
			using (var run = new GameRun())
				outputs[level] = run.Play(Start + "wait 100; screen; wait 200; screen; wait 300; screen", "PlayState " + level);
		});
		foreach (KeyValuePair<string, string> level in levels)
		{
			string output = outputs[level.Key];
			Assert.False(output.Contains("Exception"), level.Key + ":\n" + output);
			string play = LastScreen(output);
			Assert.True(play.StartsWith("scene PlayState"), level.Key);
			// Spawns are random, so any of the three screens may show them.
			Assert.True(level.Value.Split('|').Any(sprite => output.Contains("sprite " + sprite)), level.Key + " shows no " + level.Value);
		}
	}

	/// <summary>
	/// Kill all (the ring of soldiers, by flying over it), survive without being hit (immortal by
	/// the developer key C+M, the special held against the drones), kill soldiers with the
	/// propellers: the tutorial is won with its three stars, the key and two trophies, and Next goes
	/// back to the map.
	/// </summary>
	[Fact]
	public void KillingSoldiersTutorialIsWon()
	{
		using (var run = new GameRun())
		{
			run.Env["GAME_CHEATS"] = "1";
			string output = run.Play(Start + "down C; press M; up C; " + Fly(Ring) + "wait 120; press Return; down Space; wait 600; up Space; "
				+ "press Return; wait 60; down Space; wait 900; screen; up Space; press Return; wait 120; screen",
				"PlayState LevelDesertTutorialKillingSoldiers");
			string end = output.Substring(output.LastIndexOf("scene PlayState"));
			AssertEndScreen(end, true, 3, 1, 2);
			Assert.StartsWith("scene LevelSelectionScreen", LastScreen(output));
			Assert.DoesNotContain("Exception", output);
		}
	}

	/// <summary>
	/// The same tutorial with its first goal reached and then no special against the drones: the
	/// lives run out, and the end screen shows the mission failed with one star, which a tutorial
	/// keeps as a trophy (its key needs all three).
	/// </summary>
	[Fact]
	public void TutorialLostAfterItsFirstGoalKeepsItsStar()
	{
		using (var run = new GameRun())
		{
			string output = run.Play(Start + Fly(Ring) + "wait 120; press Return; wait 900; screen",
				"PlayState LevelDesertTutorialKillingSoldiers");
			AssertEndScreen(LastScreen(output), false, 1, 0, 1);
			Assert.DoesNotContain("Exception", output);
		}
	}

	/// <summary>
	/// Deflect bullets, immortal by the developer key C+M: the special held beside the right-hand
	/// bullet columns, then against the volleys from the top and the sides while shooting the
	/// targets that refill it; the last stage, sending the boss its bullets, is completed with the
	/// goal key C+V.
	/// </summary>
	[Fact]
	public void DeflectingTutorialIsWon()
	{
		using (var run = new GameRun())
		{
			run.Env["GAME_CHEATS"] = "1";
			string output = run.Play(Start + "down C; press M; up C; down D; wait 33; up D; down Space; wait 700; up Space; press Return; wait 60; "
				+ "mouse 413 50; down Mouse0; down Space; wait 2200; up Space; up Mouse0; press Return; wait 60; "
				+ "screen; down C; press V; up C; wait 300; screen",
				"PlayState LevelDesertTutorialBulletDeflectingAgainstBoss");
			Assert.Contains("text \"Send the boss its own bullets!\"", output);
			AssertEndScreen(LastScreen(output), true, 3, 1, 2);
			Assert.DoesNotContain("Exception", output);
		}
	}

	/// <summary>
	/// A boss level's three goals (kill the boss, then score twice) each completed with the
	/// developer key C+V and the next goal started from its panel: the level is won, and a boss
	/// level turns its stars into the key and two crowns, not trophies.
	/// </summary>
	[Fact]
	public void BossLevelWonKeepsItsStarsAsKeyAndCrowns()
	{
		using (var run = new GameRun())
		{
			run.Env["GAME_CHEATS"] = "1";
			string goal = "down C; press V; up C; wait 240; ";
			string output = run.Play(Start + goal + "press Return; wait 120; " + goal + "press Return; wait 120; " + goal + "screen",
				"PlayState LevelDesertBossMamoothTank");
			string end = LastScreen(output);
			AssertEndScreen(end, true, 3, 1, 0);
			Assert.Contains("text \"2\" at 455 ", end);
			Assert.DoesNotContain("Exception", output);
		}
	}

	/// <summary>
	/// A boss level left to its boss: the helicopter loses its lives and the end screen shows the
	/// mission failed with no stars.
	/// </summary>
	[Fact]
	public void BossLevelLostWhenTheLivesRunOut()
	{
		using (var run = new GameRun())
		{
			string output = run.Play(Start + "wait 600; screen; wait 1200; screen", "PlayState LevelDesertBossMamoothTank");
			string fight = output.Substring(output.IndexOf("scene PlayState"));
			Assert.Contains("sprite SpriteEnemyTankBoss1", fight);
			AssertEndScreen(LastScreen(output), false, 0, 0, 0);
			Assert.DoesNotContain("Exception", output);
		}
	}
}
