using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Starts the game as a person would (the host program, its first scene or the one named), feeds it
/// input lines, and returns what it printed. Each run keeps its save data in its own folder.
/// </summary>
public sealed class GameRun : IDisposable
{
	public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// Settings for the run; the score server points at a closed loopback port unless a test sets it.
	/// </summary>
	public readonly Dictionary<string, string> Env = new Dictionary<string, string> { { "SCORE_SERVER_URL", "http://127.0.0.1:9/api/" } };

	public string Play(string script, string scene = null)
	{
		using (Process process = Start(scene))
		{
			process.StandardInput.Write(script.Replace("; ", "\n") + "\n");
			process.StandardInput.Close();
			var error = process.StandardError.ReadToEndAsync();
			string output = process.StandardOutput.ReadToEnd();
			if (!process.WaitForExit(300000))
				process.Kill();
			return output + error.Result;
		}
	}

	/// <summary>
	/// The host started on the scene with the run's settings, its input and output redirected.
	/// </summary>
	public Process Start(string scene = null)
	{
		Directory.CreateDirectory(DataDir);
		string host = typeof(Program).Assembly.Location;
		var start = new ProcessStartInfo("dotnet")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		start.ArgumentList.Add(host);
		if (scene != null)
			foreach (string word in scene.Split(' '))
				start.ArgumentList.Add(word);
		start.Environment["GAME_DATA_DIR"] = DataDir;
		foreach (KeyValuePair<string, string> setting in Env)
			start.Environment[setting.Key] = setting.Value;
		return Process.Start(start);
	}

	public void Dispose()
	{
		if (Directory.Exists(DataDir))
			Directory.Delete(DataDir, true);
	}
}
