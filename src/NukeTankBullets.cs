/// <summary>
/// Nuke truck whose charge bursts into a ring of sixteen truck bullets instead of a nuke.
/// </summary>
public class NukeTankBullets : NukeTank
{
	/// <summary>
	/// NukeTank.Construct calls this in place of the base setup. Loading the area marker here is
	/// what makes NukeTank.draw show it while charging. The deathName set here replaces the "NUKE
	/// TRUCK" that Construct sets first.
	/// </summary>
	protected override void iniSetup()
	{
		loadGraphic(Data.instance.SpriteEnemyNukeBulletTruck, true);
		loadShadowSprite(Data.instance.SpriteEnemyNukeBulletTruckShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyNukeBulletTruckDamaged);
		}
		damageOverlay = damageOverlayCache;
		loadAreaMarker(Data.instance.SpriteEnemyNukeAreaMarkerBullets);
		deathName = "BULLET TRUCK";
	}

	/// <summary>
	/// NukeTank.update calls this just before kill. Unlike the base, it creates no nuke explosion
	/// and shakes no camera.
	/// </summary>
	protected override void explode()
	{
		SFX.ExplosionBulletTank();
		int n = 16;
		float start = UMath.random() * 360;
		for (int i = 0; i < n; i++)
		{
			NukeTruckBullet bullet = NukeTruckBullet.group.recycleFromThis(0);
			if (!bullet._constructed)
			{
				bullet.Construct();
			}
			bullet.reset();
			bullet._x = _x;
			bullet._y = _y;
			// The bullets are 22.5 degrees apart from a random start: a start of 10 gives 10, 32.5
			// and so on up to 347.5.
			bullet.direction = start + i * 360f / n;
			bullet.setVelocity(bullet.speed, bullet.direction);
			bullet.angle = bullet.direction;
		}
	}
}
