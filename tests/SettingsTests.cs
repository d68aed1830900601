/*
 * These tests drive a GameRun with scripted input (wait, press, down, up, screen) and assert on
 * its output text, which holds one dump per "screen" command, each ending in "end screen", so
 * splitting on that marker indexes the dumps in order. The shared input strings are joined into
 * paths: Map reaches the map from the title, MapSettings then opens the settings list with O, and
 * NextPage, Reset and Stats move within that list. Where a test calls Play twice on one GameRun,
 * the second call is a later start that reads what the first one saved.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The settings pages, opened from the map with O and from a mission's own menu.
/// </summary>
public class SettingsTests
{
	const string Map = "wait 60; press Return; wait 60; ";
	const string MapSettings = Map + "press O; wait 30; ";
	/// <summary>
	/// Escape goes back to the list, and DownArrow then Return opens the entry below the one last
	/// opened. Repeating it four times after the first entry visits entries two to five in order.
	/// </summary>
	const string NextPage = "press Escape; wait 10; press DownArrow; press Return; wait 10; screen; ";
	/// <summary>
	/// Five DownArrows select the sixth entry. Three Returns leave the confirmation at "Click again
	/// to reset: 1", and any further Return performs the reset.
	/// </summary>
	static readonly string Reset = string.Concat(Enumerable.Repeat("press DownArrow; ", 5)) + "press Return; press Return; press Return; wait 5; ";
	/// <summary>
	/// Opens the settings with O, then the fifth entry, where the kill count and playtime appear.
	/// </summary>
	static readonly string Stats = "press O; wait 30; " + string.Concat(Enumerable.Repeat("press DownArrow; ", 4)) + "press Return; wait 10; screen; ";

	[Fact]
	public void EachPageOpens()
	{
		using (var run = new GameRun())
		{
			// Yields six dumps: the list itself, then entries one to five. The element after the
			// last marker is not used.
			string output = run.Play(MapSettings + "screen; press Return; wait 10; screen; " + string.Concat(Enumerable.Repeat(NextPage, 4)));
			string[] screens = output.Split("end screen");
			Assert.Contains("text \"Reset save data\"", screens[0]);
			Assert.Contains("text \"Title screen\"", screens[0]);
			Assert.Contains("text \"Windowed\"", screens[1]);
			Assert.Contains("text \"Scanlines\"", screens[1]);
			Assert.Contains("text \"Sound effects volume\"", screens[2]);
			Assert.Contains("text \"W A S D\"", screens[3]);
			Assert.Contains("text \"A game by\"", screens[4]);
			Assert.Contains("text \"Kills: 0\"", screens[5]);
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void VolumeSurvivesARestart()
	{
		using (var run = new GameRun())
		{
			const string audio = MapSettings + "press DownArrow; press Return; wait 10; ";
			// The 80% check runs in a second Play, so it can only pass if the volume set here was
			// saved.
			run.Play(audio + "press LeftArrow; press LeftArrow; wait 5");
			string output = run.Play(audio + "screen");
			Assert.Contains("text \"Music volume\"", output);
			Assert.Contains("text \"80%\"", output);
		}
	}

	/// <summary>
	/// Windowed, vsync off and the scanlines at 40% on the Visuals page are in force on the next start's title,
	/// and still after Reset save data.
	/// </summary>
	[Fact]
	public void ScreenSettingsSurviveARestart()
	{
		using (var run = new GameRun())
		{
			// Without saved settings the title starts fullscreen, with vsync on and scanlines at
			// 0.2. The two RightArrows below take the scanlines from 0.2 to 0.4.
			Assert.Contains("window 1280x720 fullscreen vsync 1 scanlines 0.2", run.Play("wait 60; screen"));
			run.Play(MapSettings + "press Return; wait 10; press RightArrow; press Return; press DownArrow; press RightArrow; press Return; "
				+ "press DownArrow; press RightArrow; press RightArrow; wait 5");
			Assert.Contains("window 1280x720 windowed vsync 0 scanlines 0.4", run.Play("wait 60; screen"));
			run.Play(MapSettings + Reset + "press Return; wait 120");
			// Repeats the same string after the reset, so the reset must leave these screen
			// settings as they were.
			Assert.Contains("window 1280x720 windowed vsync 0 scanlines 0.4", run.Play("wait 60; screen"));
		}
	}

	/// <summary>
	/// The first mission's helicopter flies up through its soldiers; back on the map the stats count the kills
	/// and the time played. The mission's own menu opens the same pages on O.
	/// </summary>
	[Fact]
	public void StatsCountWhatAMissionDid()
	{
		using (var run = new GameRun())
		{
			string story = string.Concat(Enumerable.Repeat("press Return; wait 40; ", 8));
			// The dumps are the stats before any mission, the settings opened with O inside the
			// mission, and the stats again after holding W and leaving it.
			string output = run.Play(Map + Stats + "press Escape; press Escape; wait 10; "
				+ "press RightArrow; wait 10; press Return; wait 30; press Return; wait 60; " + story + "wait 100; "
				+ "press O; wait 10; screen; press Escape; wait 10; down W; wait 90; up W; press Escape; wait 90; " + Stats);
			string[] screens = output.Split("end screen");
			Assert.Contains("text \"Kills: 0\"", screens[0]);
			Assert.StartsWith("scene PlayState", Scene(screens[1]));
			Assert.Contains("text \"Visuals\"", screens[1]);
			Assert.Matches("text \"Kills: [1-9]", screens[2]);
			// Both values are in seconds, so the mission must add at least ten seconds of
			// playtime.
			Assert.True(Playtime(screens[2]) >= Playtime(screens[0]) + 10);
		}
	}

	[Fact]
	public void ResetReturnsToTheTitleWithAFreshSave()
	{
		using (var run = new GameRun())
		{
			string output = run.Play(MapSettings + Reset + "screen; press Return; wait 120; screen");
			string[] screens = output.Split("end screen");
			Assert.Contains("text \"Click again to reset: 1\"", screens[0]);
			Assert.StartsWith("scene TitleState", Scene(screens[1]));
			string save = File.ReadAllText(Path.Combine(run.DataDir, "test_data_165.txt"));
			Assert.Contains("\"init\"", save);
			Assert.DoesNotContain("PROGRESSION_STATE_UNLOCKED", save);
		}
	}

	static string Scene(string screen)
	{
		// Throws if the dump has no "scene " line, because IndexOf then returns -1.
		return screen.Substring(screen.IndexOf("scene "));
	}

	static int Playtime(string screen)
	{
		Match time = Regex.Match(screen, "Playtime: (\\d+):(\\d+):(\\d+)");
		// For example, "Playtime: 0:01:05" gives 0 + 60 + 5 = 65. With no match the groups are
		// empty, and int.Parse throws.
		return int.Parse(time.Groups[1].Value) * 3600 + int.Parse(time.Groups[2].Value) * 60 + int.Parse(time.Groups[3].Value);
	}
}
