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
		EnginePlayer.LoadScene(args.Length > 0 ? args[0] : FIRST_SCENE);
		Commands.Run(Console.In, Console.Out);
		return 0;
	}
}
