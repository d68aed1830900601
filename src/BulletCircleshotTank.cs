/// <summary>
/// One bullet of a tank's eight-bullet ring. The ring first travels as one along the shot
/// direction, then each bullet breaks outward along its own ring angle, spreadDirection.
/// </summary>
public class BulletCircleshotTank : EnemyBullet
{
	public static FlxTypedGroupBulletCircleshotTank group;

	public float spreadDirection;

	protected float spreadTimer;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemyTankCircleshotBullet);
		deflectedSpriteGraphic = Data.instance.SpriteEnemyTankCircleshotBulletDeflected;
		deathName = "TANK";
		eBullets.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 180;
		scaleX = scaleY = 1;
		spreadTimer = 0.5f;
	}

	public override void update()
	{
		// The break-up happens once, 0.5 s after the shot; a deflected bullet no longer spreads.
		if (spreadTimer > 0 && !deflected)
		{
			spreadTimer -= timeElapsed;
			if (spreadTimer <= 0)
			{
				motion_add(120, spreadDirection);
			}
		}
		base.update();
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupBulletCircleshotTank>();
		group.Construct();
	}
}
