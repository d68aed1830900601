using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

public class MapTests
{
	const string ToMap = "wait 60; press Return; wait 90; ";

	[Fact]
	public void MapShowsWorldOneWithOnlyTheFirstMissionOpen()
	{
		using (var run = new GameRun())
		{
			string map = run.Play(ToMap + "screen");
			Assert.Contains("scene LevelSelectionScreen", map);
			Assert.Contains("text \"WORLD 1\"", map);
			Assert.Contains("text \"BOOT CAMP\"", map);
			Assert.Equal(new[] { "LevelDesertTutorialKillingSoldiers" }, OpenMissions(map));
		}
	}

	/// <summary>
	/// The second mission, chosen by keys and then clicked, keeps its lock and shows no start
	/// button; the locked second world says what opens it; Escape goes back to the title.
	/// </summary>
	[Fact]
	public void ALockedMissionCannotBeStarted()
	{
		using (var run = new GameRun())
		{
			string[] screens = run.Play(ToMap + "press RightArrow; press RightArrow; wait 30; press Return; wait 30; screen; "
				+ "click 25 82; wait 30; screen; press Escape; wait 90; screen").Split("end screen");
			foreach (string map in screens.Take(2))
			{
				Assert.Contains("scene LevelSelectionScreen", map);
				Assert.Contains("sprite SpriteNewLock at 25 234 ", map);
				Assert.DoesNotContain("MODE\"", map);
				Assert.Contains("text \"DESTROY\\n<COLOR=#FF6700>\"MAMOOTH TANK\"\"", map);
			}
			Assert.Contains("scene TitleState", screens[2]);
		}
	}

	/// <summary>
	/// With the first mission saved as finished, the map breaks the second one's lock with a key
	/// and selects it, and Return shows its start button.
	/// </summary>
	[Fact]
	public void AFinishedMissionOpensTheNext()
	{
		using (var run = new GameRun())
		{
			Finish(run, "LevelDesertTutorialKillingSoldiers");
			string output = run.Play(ToMap + "wait 300; screen; press Return; wait 30; screen");
			string[] screens = output.Split("end screen");
			Assert.Equal(new[] { "LevelDesertTutorialKillingSoldiers", "LevelDesertTutorialShootingEnemiesWhileDeflecting" }, OpenMissions(screens[0]));
			Assert.Contains("text \"MISSION\\nMODE\" at 25 ", screens[1]);
			Assert.DoesNotContain("Exception", output);
		}
	}

	/// <summary>
	/// By the mouse: the first mission's card, MISSION MODE, its story clicked through, then its
	/// level plays.
	/// </summary>
	[Fact]
	public void AStoryMissionShowsItsStoryThenPlaysItsLevel()
	{
		using (var run = new GameRun())
		{
			string clicks = string.Concat(Enumerable.Repeat("click; wait 40; ", 9));
			string[] screens = run.Play(ToMap + "click -35 82; wait 30; click -35 438; wait 60; screen; " + clicks + "wait 300; screen").Split("end screen");
			Assert.Contains("scene LevelSelectionScreen", screens[0]);
			Assert.Contains("General Wayne:", screens[0]);
			Assert.Contains("scene PlayState", screens[1]);
			Assert.Contains("text \"KILL THE SOLDIERS\"", screens[1]);
			Assert.Contains("\"STORY_READ0\"", File.ReadAllText(Path.Combine(run.DataDir, "test_data_165.txt")));
		}
	}

	/// <summary>
	/// A finished story mission's card shows its story icon, and a click on it tells the story again;
	/// Return while a line is typing shows that line whole.
	/// </summary>
	[Fact]
	public void AFinishedMissionsStoryIconShowsItsStory()
	{
		using (var run = new GameRun())
		{
			Finish(run, "LevelDesertTutorialKillingSoldiers");
			string map = run.Play(ToMap + "wait 300; click -35 82; wait 30; screen; click -37 65; wait 60; screen; press Return; wait 3; press Return; wait 1; screen");
			Assert.Contains("sprite SpriteDialogIcon at -37 65 ", map);
			Assert.Contains("General Wayne:", map.Split("end screen")[1]);
			Assert.Contains("Pilot:</color>\\nThen I had better get in the air.\"", map.Split("end screen")[2]);
		}
	}

	/// <summary>
	/// The first start reads the story; of the four starts after it (each left again by Escape),
	/// the first and the fourth open a quote before the level.
	/// </summary>
	[Fact]
	public void EveryThirdStartShowsAQuote()
	{
		using (var run = new GameRun())
		{
			string story = string.Concat(Enumerable.Repeat("press Return; wait 40; ", 8));
			const string back = "wait 120; press Escape; wait 120; ";
			const string start = "press Return; wait 20; press Return; wait 60; screen; ";
			string[] screens = run.Play(ToMap + "press RightArrow; wait 10; press Return; wait 30; press Return; wait 60; " + story + back
				+ start + "press Return; " + back + start + back + start + back + start).Split("end screen");
			foreach (int quote in new[] { 0, 3 })
			{
				Assert.Contains("scene LevelSelectionScreen", screens[quote]);
				Assert.Contains("Pilot:", screens[quote]);
			}
			foreach (int play in new[] { 1, 2 })
				Assert.Contains("scene PlayState", screens[play]);
		}
	}

	/// <summary>
	/// With the Desert boss saved as finished the second world opens, so the map can scroll:
	/// dragging right moves it right, the right arrow key moves it left.
	/// </summary>
	[Fact]
	public void DraggingAndKeysScrollTheMap()
	{
		using (var run = new GameRun())
		{
			Finish(run, "LevelDesertBossMamoothTank");
			int[] world1 = run.Play(ToMap + "wait 300; screen; mouse 300 300; down Mouse0; mouse 400 300; wait 5; up Mouse0; wait 60; screen; press RightArrow; wait 90; screen")
				.Split("end screen").Take(3).Select(map => int.Parse(Regex.Match(map, "text \"WORLD 1\" at (-?\\d+)").Groups[1].Value)).ToArray();
			Assert.True(world1[1] > world1[0] + 50, string.Join(" ", world1));
			Assert.True(world1[2] < world1[1] - 50, string.Join(" ", world1));
		}
	}

	/// <summary>
	/// The missions whose cards show no lock, by their screenshot names.
	/// </summary>
	static string[] OpenMissions(string map)
	{
		var locks = new HashSet<string>(Regex.Matches(map, "sprite SpriteNewLock at (-?\\d+) 234 ").Select(m => m.Groups[1].Value));
		return Regex.Matches(map, "sprite screenshot_(\\w+) at (-?\\d+) ").Where(m => !locks.Contains(m.Groups[2].Value)).Select(m => m.Groups[1].Value).ToArray();
	}

	/// <summary>
	/// Saves missions as finished the way Game.saveProgress does when a mission ends (FINISHED +
	/// the button's name = 1), in the save a first start of the game has made; the first mission's
	/// story, read before any mission is played, is saved as read (STORY_READ0 = 1).
	/// </summary>
	static void Finish(GameRun run, params string[] missions)
	{
		run.Play("wait 1");
		string file = Path.Combine(run.DataDir, "test_data_165.txt");
		JsonObject save = JsonNode.Parse(File.ReadAllText(file)).AsObject();
		foreach (string tag in missions.Select(mission => "FINISHED" + mission).Append("STORY_READ0"))
			save[tag] = new JsonObject { ["type"] = typeof(int).AssemblyQualifiedName, ["value"] = 1 };
		File.WriteAllText(file, save.ToJsonString());
	}
}
