using Xunit;

public class LanguageTests
{
	const string OpenLanguages = "wait 60; press UpArrow; press Return; wait 60; ";

	[Fact]
	public void ChosenLanguageShowsOnTheTitleAfterARestart()
	{
		using (var run = new GameRun())
		{
			run.Play(OpenLanguages + "press RightArrow; press RightArrow; press Return; wait 60; quit");
			string title = run.Play("wait 60; screen");
			Assert.Contains("scene TitleState", title);
			Assert.Contains("text \"SPIELEN\"", title);
			Assert.Contains("text \"MITWIRKENDE\"", title);
			Assert.Contains("text \"BEENDEN\"", title);
			Assert.Contains("sprite SpriteLanguageIconGerman", title);
		}
	}

	/// <summary>
	/// The saved language picks the preselected flag, so the flags must stand in Const.LANGUAGE_*
	/// order: Return on the reopened scene keeps the language.
	/// </summary>
	[Fact]
	public void ReopenedLanguageSceneKeepsTheSavedLanguage()
	{
		using (var run = new GameRun())
		{
			string output = run.Play(OpenLanguages + "press RightArrow; press Return; " + OpenLanguages + "screen; press Return; wait 60; screen");
			string[] screens = output.Split("end screen");
			Assert.Contains("text \"Español\"", screens[0]);
			Assert.Contains("text \"JUGAR\"", screens[1]);
		}
	}
}
