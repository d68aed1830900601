using System.Linq;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Title, Play, the first mission's card, MISSION MODE, its story read to the end: the level
	/// starts with the helicopter and its soldiers.
	/// </summary>
	[Fact]
	public void FirstMissionStartsFromTheTitle()
	{
		using (var run = new GameRun())
		{
			string story = string.Concat(Enumerable.Repeat("press Return; wait 40; ", 8));
			string output = run.Play("wait 60; press Return; wait 90; press RightArrow; wait 10; press Return; wait 30; press Return; wait 60; "
				+ story + "wait 300; screen");
			string play = output.Substring(output.LastIndexOf("scene "));
			Assert.StartsWith("scene PlayState", play);
			Assert.Contains("sprite SpritePlayerChopper1", play);
			Assert.Contains("sprite SpriteEnemySoldier", play);
			Assert.DoesNotContain("Exception", output);
		}
	}
}
