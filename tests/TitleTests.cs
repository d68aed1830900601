/*
 * Scripted runs of the title screen, driven both by keys and by mouse clicks at screen positions.
 * Each test asserts which scene, texts or sprites the output dumps show, or that the run ended
 * before a dump was printed.
 */
using Xunit;

public class TitleTests
{
	[Fact]
	public void TitleShowsItsMenuAndPlayOpensTheMap()
	{
		using (var run = new GameRun())
		{
			// Takes three dumps: the title, 20 frames after Return, and 40 frames later.
			string output = run.Play("wait 60; screen; press Return; wait 20; screen; wait 40; screen");
			string title = output.Substring(0, output.IndexOf("end screen"));
			Assert.Contains("sprite SpriteDotBlack at 360 290 size 22400 22400", output.Split("end screen")[1]);
			Assert.Contains("scene TitleState", title);
			Assert.Contains("text \"PLAY\"", title);
			Assert.Contains("text \"CREDITS\"", title);
			Assert.Contains("text \"QUIT\"", title);
			// Searches the whole output, so the map only needs to appear in some dump, which here
			// is the last one.
			Assert.Contains("scene LevelSelectionScreen", output);
			Assert.DoesNotContain("Exception", output);
		}
	}

	[Fact]
	public void CreditsOpenOnTheTitleAndEscapeClosesThem()
	{
		using (var run = new GameRun())
		{
			string output = run.Play("wait 60; press DownArrow; press Return; wait 30; screen; press Escape; wait 30; screen");
			string[] screens = output.Split("end screen");
			Assert.Contains("text \"A game by\"", screens[0]);
			Assert.Contains("scene TitleState", screens[1]);
			Assert.DoesNotContain("text \"A game by\"", screens[1]);
		}
	}

	[Fact]
	public void ClickingTheFlagOpensTheLanguageScene()
	{
		using (var run = new GameRun())
		{
			string output = run.Play("wait 60; click 865 570; wait 60; screen");
			Assert.Contains("scene LanguageState", output);
			Assert.Contains("sprite SpriteLanguageIconJapanese", output);
		}
	}

	/// <summary>
	/// By the mouse: a click on CREDITS opens the credits and the run goes on; one on QUIT ends it.
	/// </summary>
	[Fact]
	public void CreditsAndQuitAreClickedApart()
	{
		using (var run = new GameRun())
		{
			// Holds one marker only if the second click ends the run before its "screen" command
			// prints.
			string[] screens = run.Play("wait 60; click -136 408; wait 30; screen; press Escape; wait 30; click -64 408; wait 30; screen").Split("end screen");
			Assert.Contains("text \"A game by\"", screens[0]);
			Assert.Equal(2, screens.Length);
		}
	}

	[Fact]
	public void QuitEndsTheRun()
	{
		using (var run = new GameRun())
		{
			string output = run.Play("wait 60; press DownArrow; press DownArrow; press Return; wait 30; screen");
			// No dump line at all, because the run ends before "screen" runs.
			Assert.DoesNotContain("scene ", output);
		}
	}
}
