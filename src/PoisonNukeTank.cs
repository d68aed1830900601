/// <summary>
/// Nuke truck whose charge bursts into a ring of poison gas clouds, as many as the level's
/// poisonNukeTrucksGasCountPerSpawn.
/// </summary>
public class PoisonNukeTank : NukeTank
{
	protected override void iniSetup()
	{
		loadGraphic(Data.instance.SpritePoisonNukeTank, true);
		loadShadowSprite(Data.instance.SpriteNukeTruckShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteNukeTruckDamage);
		}
		damageOverlay = damageOverlayCache;
		loadAreaMarker(Data.instance.SpriteEnemyNukeAreaMarkerGas);
		deathName = "POISON TRUCK";
	}

	protected override void explode()
	{
		SFX.SpawnGas();
		int n = level.poisonNukeTrucksGasCountPerSpawn;
		float start = UMath.random() * 360;
		for (int i = 0; i < n; i++)
		{
			GasPoison gas = game.poisonGases.recycleFromThis(0);
			if (!gas._constructed)
			{
				gas.Construct();
			}
			gas.reset();
			gas._x = _x;
			gas._y = _y;
			gas.setVelocity(60 + UMath.random() * 40, start + i * 360f / n);
		}
	}
}
