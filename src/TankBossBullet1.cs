/// <summary>
/// Boss tank bullet, also fired by alien soldiers. A ring shot (isCircleShot) travels as one and
/// then breaks outward along spreadDirection; other shots fly straight.
/// </summary>
public class TankBossBullet1 : EnemyBullet
{
	public static FlxTypedGroupTankBossBullet1 group;

	public float spreadDirection;

	public bool isCircleShot;

	protected float spreadTimer;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemyTankBoss1Bullet);
		deflectedSpriteGraphic = Data.instance.SpriteEnemyTankBoss1BulletDeflected;
		deathName = "TANK";
		eBullets.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 150;
		scaleX = scaleY = 1;
		isCircleShot = false;
		spreadTimer = 0.5f;
	}

	public override void update()
	{
		if (isCircleShot && spreadTimer > 0 && !deflected)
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
		group = FlxNew.Create<FlxTypedGroupTankBossBullet1>();
		group.Construct();
	}
}
