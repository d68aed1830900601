// Stand-in for the Unity engine's Time, Debug, Application, PlayerPrefs, QualitySettings and Cursor:
// a fixed 1/60 s frame clock, console logging, the data folder, and PlayerPrefs kept in a file there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		const float Step = 1f / 60f;
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Every frame lasts exactly 1/60 s times timeScale, unlike Unity, which measures the real
		/// frame time; realtimeSinceStartup likewise counts these steps, not the wall clock.
		/// </summary>
		public static float deltaTime => Step * timeScale;
		public static float smoothDeltaTime => Step * timeScale;
		public static float unscaledDeltaTime => Step;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup => unscaledTime;
		public static int frameCount { get; private set; }
		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
			unscaledTime += Step;
		}
		internal static void Reset() { time = unscaledTime = 0f; frameCount = 0; timeScale = 1f; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
	}

	public static class Application
	{
		static string dataDir;
		public static string persistentDataPath
		{
			get
			{
				if (dataDir == null)
				{
					string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					dataDir = string.IsNullOrEmpty(env) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data") : env;
					Directory.CreateDirectory(dataDir);
				}
				return dataDir;
			}
		}
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
		public static void Quit() => EnginePlayer.QuitRequested = true;
		/// The data folder is read once per game; EnginePlayer.Reset forgets it, so GAME_DATA_DIR is read again.
		internal static void ResetDataPath() { dataDir = null; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				return values;
			}
		}
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static string GetString(string key) => Values.TryGetValue(key, out string v) ? v : "";
		/// <summary>
		/// Writes the file on every set, unlike Unity, which writes to disk only on Save or when
		/// the application quits.
		/// </summary>
		public static void SetString(string key, string value) { Values[key] = value; Save(); }
		public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		internal static void Forget() { values = null; }
	}

	public static class QualitySettings
	{
		public static string[] names => new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
		static int level = 5;
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) { level = index; }
		public static int vSyncCount { get; set; } = 1;
	}

	public enum CursorLockMode { None, Locked, Confined }
	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
	}
}
