using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// The weapons of the power-up pack in play (the minigun, the helicopter's own, is in the play tests).
/// </summary>
public class WeaponTests
{
	/// <summary>
	/// With the pack claimed, each weapon's developer key (GAME_CHEATS) sends its power-up into
	/// LevelTestingWeapons; the helicopter flies through it firing at the empty right side, then
	/// aims at the soldiers by the left edge: only the weapon's shots are on screen, and the score
	/// rises from 0 as soldiers die.
	/// </summary>
	[Fact]
	public void EachPowerUpWeaponFiresShotsThatKill()
	{
		var shots = new Dictionary<string, string> { { "Alpha2", "SpritePlayerMissileSingle" }, { "Alpha3", "SpriteShotgunBullet" }, { "Alpha4", "SpritePlayerLaserLvl1" } };
		var outputs = new ConcurrentDictionary<string, string>();
		Parallel.ForEach(shots.Keys, key =>
		{
			using (var run = new GameRun())
			{
				run.Env["GAME_CHEATS"] = "1";
				ClaimPowerUpPack(run);
				outputs[key] = run.Play("wait 200; press Return; wait 300; mouse 570 290; down Mouse0; press " + key + "; wait 30; down D; wait 25; up D; down A; wait 45; up A; "
					+ "screen; mouse 20 260; " + string.Concat(Enumerable.Repeat("wait 5; screen; ", 12)), "PlayState LevelTestingWeapons");
			}
		});
		foreach (KeyValuePair<string, string> shot in shots)
		{
			string output = outputs[shot.Key];
			string[] screens = output.Split("end screen")[..^1];
			Assert.DoesNotContain("Exception", output);
			Assert.Contains("text \"0\" at 693 484", screens[0]);
			Assert.Contains("sprite " + shot.Value, output);
			Assert.DoesNotContain("sprite SpriteMinigunBullets", output);
			Assert.DoesNotContain("text \"0\" at 693 484", screens[^1]);
		}
	}

	/// <summary>
	/// Writes into the save a first start has made what claiming the power-up pack writes: the pack
	/// unlocked and just unlocked, and its four power-ups listed as new.
	/// </summary>
	static void ClaimPowerUpPack(GameRun run)
	{
		run.Play("wait 1");
		string file = Path.Combine(run.DataDir, "test_data_165.txt");
		JsonObject save = JsonNode.Parse(File.ReadAllText(file)).AsObject();
		foreach (string tag in new[] { "HELICOPTER_UNLOCKED", "HELICOPTER_JUST_UNLOCKED" })
			save[tag + "upgrade_powerup_base_pack"] = new JsonObject { ["type"] = typeof(bool).AssemblyQualifiedName, ["value"] = true };
		save["POWERUP_NEW"] = new JsonObject { ["type"] = typeof(string).AssemblyQualifiedName,
			["value"] = "powerup_minigun_lvl1|powerup_laser_lvl1|powerup_missiles_lvl1|powerup_shotgun_lvl1|" };
		File.WriteAllText(file, save.ToJsonString());
	}
}
