// The start: does the engine player's part. It registers a builder for every scene the game loads,
// loads the first one (or the one named on the command line) and runs frames, reading one input
// command per line from standard input until the input ends or the game quits.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public const string FIRST_SCENE = "TitleState";

	public static int Main(string[] args)
	{
		// The score server's address is a setting that points at this machine, so the fixed
		// address in RPServer is never called.
		RPServer.SERVER_URL = Environment.GetEnvironmentVariable("SCORE_SERVER_URL") ?? "http://127.0.0.1:8787/api/";
		Scenes.RegisterAll();
		// GAME_CHEATS=1 turns on the game's developer keys (Controls: C+M immortal, C+V completes
		// the goal, C+K kills the player), for scripted play.
		Const.CHEATS_ENABLED = Environment.GetEnvironmentVariable("GAME_CHEATS") == "1";
		// A level named after the scene (`PlayState LevelSnowTurrets`) starts as its map button
		// starts it, with its LevelData; a third word `ScoreMode` starts it as the SCORE MODE
		// button does; a locked score mode starts nothing and leaves the map open, as its locked
		// button does.
		if (args.Length > 1)
		{
			EnginePlayer.LoadScene("LevelSelectionScreen");
			EnginePlayer.Frame();
			Level.isScoreMode = args.Length > 2 && args[2] == "ScoreMode";
			if (Level.isScoreMode && !(LevelSelectionScreen.instance.buttonsGroupsList.Find(group => group.name == args[1]) is LevelButtonGroupMission { unlockedScoreMode: true }))
				Console.WriteLine("Score mode of " + args[1] + " is locked");
			else
				(LevelSelectionScreen.instance.buttonsList.Find(button => button.name == args[1]) ?? Unlisted(args[1])).startMission();
		}
		else
			EnginePlayer.LoadScene(args.Length > 0 ? args[0] : FIRST_SCENE);
		Commands.Run(Console.In, Console.Out);
		return 0;
	}

	/// <summary>
	/// A level with no button on the map (LevelTestingWeapons) gets one with its name only.
	/// </summary>
	static LevelButtonData Unlisted(string level)
	{
		LevelButtonData button = new GameObject(level).AddComponent<LevelButtonData>();
		button.levelData = button.gameObject.AddComponent<LevelData>();
		button.levelData.levelName = button.levelData.dataName = level;
		return button;
	}
}
