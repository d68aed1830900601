using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class AwardsTests
{
	const string Story = "press Return; wait 40; press Return; wait 40; press Return; wait 40; press Return; wait 40; press Return; wait 40; "
		+ "press Return; wait 40; press Return; wait 40; press Return; wait 40; press Return; wait 40; press Return; wait 40; ";

	/// <summary>
	/// The first mission's key earns the first award: the map flies its box to the claim button,
	/// Claim unlocks the power-up pack and keeps it, after a restart the hangar lists it by name and
	/// the next mission's helicopter has a power-up waiting.
	/// </summary>
	[Fact]
	public void AnEarnedUpgradeIsClaimedListedAndCarriedIntoPlay()
	{
		using (var run = new GameRun())
		{
			FinishFirstMissionWithThreeStars(run);
			string claim = run.Play("wait 60; press Return; wait 500; screen; press Return; wait 120; screen; press Return; wait 150; press Return; wait 60");
			string[] screens = claim.Split("end screen");
			Assert.Contains("text \"Claim\"", screens[0]);
			Assert.Contains("text \"New upgrade unlocked!\"", screens[1]);
			Assert.Contains("text \"POWER-UP PACK\"", screens[1]);
			JsonObject save = Save(run);
			Assert.Equal(1, (int)save["AWARD_UNLOCKEDw1_key_1"]["value"]);
			Assert.True((bool)save["HELICOPTER_UNLOCKEDupgrade_powerup_base_pack"]["value"]);

			string next = run.Play("wait 60; press Return; wait 120; press U; wait 10; press DownArrow; wait 10; screen; press Escape; wait 30; press RightArrow; wait 10; "
				+ Story + "wait 200; screen");
			screens = next.Split("end screen");
			Assert.Contains("text \"POWER-UP PACK\"", screens[0]);
			Assert.Contains("scene PlayState", screens[1]);
			Assert.Contains("sprite SpritePowerUpsNew", screens[1]);
			Assert.DoesNotContain("Exception", claim + next);
		}
	}

	/// <summary>
	/// A main boss's key counts once: with w1_key_1 claimed and two keys, one of them the Mamooth
	/// boss's, the map offers no claim for w1_key_2, which needs three.
	/// </summary>
	[Fact]
	public void ABossKeyCountsOnceTowardsTheNextAward()
	{
		using (var run = new GameRun())
		{
			const string tutorial = "LevelDesertTutorialKillingSoldiers", boss = "LevelDesertBossMamoothTank";
			Write(run, ("FINISHED" + tutorial, 1), ("HIGHSCORE_KEYS_COUNT" + tutorial, 1), ("HIGHSCORE_KEYS_COUNT_LAST" + tutorial, 1),
				("FINISHED" + boss, 1), ("HIGHSCORE_KEYS_COUNT" + boss, 1), ("HIGHSCORE_KEYS_COUNT_LAST" + boss, 1),
				("TOTAL_KEYS", 2), ("TOTAL_KEYS_LAST", 2), ("AWARD_UNLOCKEDw1_key_1", 1));
			string map = run.Play("wait 60; press Return; wait 500; screen");
			Assert.Contains("scene LevelSelectionScreen", map);
			Assert.DoesNotContain("text \"Claim\"", map);
		}
	}

	/// <summary>
	/// The hangar's right arrow picks the second skin; after a restart the first mission's
	/// helicopter wears it.
	/// </summary>
	[Fact]
	public void TheChosenSkinIsKeptAcrossARestart()
	{
		using (var run = new GameRun())
		{
			string hangar = run.Play("wait 60; press Return; wait 90; press U; wait 60; click 224 248; wait 10; screen");
			Assert.Contains("sprite SpritePlayerChoppersPreviews[1]", hangar);
			string play = run.Play("wait 60; press Return; wait 90; press RightArrow; wait 10; press Return; wait 30; " + Story + "wait 200; screen");
			Assert.Contains("scene PlayState", play);
			Assert.Contains("sprite SpritePlayerChopper2", play);
		}
	}

	/// <summary>
	/// Writes into the save a first start has made what Game.saveProgress writes when the first
	/// mission, a tutorial, ends with 3 stars: finished, its key, the other 2 stars as trophies.
	/// </summary>
	static void FinishFirstMissionWithThreeStars(GameRun run)
	{
		const string mission = "LevelDesertTutorialKillingSoldiers";
		Write(run, ("FINISHED" + mission, 1), ("HIGHSCORE_TROPHIES_COUNT" + mission, 2), ("TOTAL_TROPHIES", 2),
			("HIGHSCORE_KEYS_COUNT" + mission, 1), ("TOTAL_KEYS", 1));
	}

	/// <summary>
	/// Writes the values into the save a first start has made.
	/// </summary>
	static void Write(GameRun run, params (string tag, int value)[] values)
	{
		run.Play("wait 1");
		JsonObject save = Save(run);
		foreach ((string tag, int value) in values)
			save[tag] = new JsonObject { ["type"] = typeof(int).AssemblyQualifiedName, ["value"] = value };
		File.WriteAllText(Path.Combine(run.DataDir, "test_data_165.txt"), save.ToJsonString());
	}

	static JsonObject Save(GameRun run)
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(run.DataDir, "test_data_165.txt"))).AsObject();
	}
}
