using System.Linq;
using Xunit;

/// <summary>
/// The developer scenes no menu reaches, each started by name.
/// </summary>
public class DevSceneTests
{
	static string[] Lines(string output)
	{
		return output.Split('\n').Select(line => line.TrimEnd('\r')).ToArray();
	}

	/// <summary>
	/// The red bar moves with the arrow keys (200 a second) and turns towards the mouse.
	/// </summary>
	[Fact]
	public void TestStateMovesAndTurnsItsBar()
	{
		using (var run = new GameRun())
		{
			string output = run.Play("wait 2; mouse 250 400; wait 2; screen; down RightArrow; wait 30; up RightArrow; screen", "TestState");
			string[][] bars = output.Split("end screen").Take(2).Select(screen => Lines(screen).First(line => line.StartsWith("sprite")).Split(' ')).ToArray();
			Assert.InRange(int.Parse(bars[1][3]) - int.Parse(bars[0][3]), 95, 110);
			Assert.NotEqual("600", bars[0][6]);
			Assert.DoesNotContain("Exception", output);
		}
	}

	/// <summary>
	/// The mouse-led sprite logs True while it lies inside the turning avatar's mask, else False.
	/// </summary>
	[Fact]
	public void PointInPolygonLogsWhetherTheMouseIsInsideTheAvatar()
	{
		using (var run = new GameRun())
		{
			string[] lines = Lines(run.Play("mouse 400 100; wait 2; mouse 208 308; wait 2", "TestPointInPolygonState"));
			string[] checks = lines.Where(line => line == "True" || line == "False").ToArray();
			Assert.Equal("False", checks[1]);
			Assert.Equal("True", checks.Last());
		}
	}

	/// <summary>
	/// The overlap check logs each frame with the hit sprite's position, which the arrows move: False
	/// while it lies apart from the other sprite, True once moved onto it; R turns it without an exception.
	/// </summary>
	[Fact]
	public void SatOverlapLogsTheMovingSprite()
	{
		using (var run = new GameRun())
		{
			string output = run.Play("down LeftArrow; wait 30; up LeftArrow; down DownArrow; wait 30; up DownArrow; "
				+ "down RightArrow; wait 60; up RightArrow; down R; wait 10; up R", "TestStateSatOverlap");
			Assert.Contains(Lines(output), line => line.StartsWith("False,-"));
			string last = Lines(output).Last(line => line.StartsWith("True,") || line.StartsWith("False,"));
			Assert.StartsWith("True,", last);
			Assert.InRange(float.Parse(last.Split(',')[1], System.Globalization.CultureInfo.InvariantCulture), 95f, 105f);
			Assert.DoesNotContain("Exception", output);
		}
	}

	/// <summary>
	/// CONFIRM signs in with the score server, also when the game's own sign-in already holds the
	/// session, and goes on to the title.
	/// </summary>
	[Fact]
	public void ConfirmSignsInAndOpensTheTitle()
	{
		using (var server = new ScoreServerRun())
		using (var run = new GameRun())
		{
			run.Env["SCORE_SERVER_URL"] = server.Url;
			string output = run.Play("wait 600; click 290 318; wait 600; screen", "AuthenticationState");
			Assert.Contains("Connected Successfuly!", Lines(output));
			Assert.DoesNotContain("Request failed", output);
			Assert.Contains("scene TitleState", output);
		}
	}

	/// <summary>
	/// The timeline has a row label per event id and a dot per logged event on its id's row, placed by
	/// its time; the entry with no log id is left out.
	/// </summary>
	[Fact]
	public void TestingShowsTheEventLogTimeline()
	{
		using (var run = new GameRun())
		{
			string output = run.Play("wait 60; screen", "Testing");
			Assert.Contains("text \"page_changed\"", output);
			Assert.Contains("text \"tool_selected\"", output);
			Assert.Contains("text \"dot_added\"", output);
			string[] dots = Lines(output).Where(line => line.StartsWith("sprite SpriteDotBlack")).ToArray();
			string[] rows = dots.Select(line => line.Split(' ')[4]).ToArray();
			Assert.Equal(5, rows.Length);
			Assert.Equal(rows[0], rows[4]);
			Assert.NotEqual(rows[3], rows[4]);
			// Epoch-second times keep their spacing: 1500, 1500, 2000 and 3000 s apart.
			Assert.Equal(new[] { "114", "1194", "2274", "3714", "5874" }, dots.Select(line => line.Split(' ')[3]));
			Assert.Single(Lines(output), line => line.StartsWith("tool_selected:"));
		}
	}

	/// <summary>
	/// The settings managers show what GameSettings reports, and their buttons and sliders change it:
	/// the next resolution applied resizes the window, a lower quality shows, the sound follows its slider.
	/// </summary>
	[Fact]
	public void SettingsManagersShowAndChangeGameSettings()
	{
		using (var run = new GameRun())
		{
			string output = run.Play("wait 2; screen; click 150 70; wait 2; click 250 70; wait 2; click 30 120; click 60 150; wait 2; screen", "GameSettings");
			Assert.DoesNotContain("Exception", output);
			string[] screens = output.Split("end screen");
			Assert.Contains("text \"1280 x 720\"", screens[0]);
			Assert.Contains("text \"Ultra\"", screens[0]);
			Assert.Contains("window 1920x1080", screens[1]);
			Assert.Contains("text \"Very High\"", screens[1]);
			Assert.Contains("slider SoundVolume 0.4", screens[1]);
		}
	}
}
