/// <summary>
/// One bullet of a tank's five-bullet arrowhead volley, held in its own static pool.
/// </summary>
public class BulletSpreadShotTank : EnemyBullet
{
	public static FlxTypedGroupBulletSpreadShotTank group;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemyTankSpreadshotBullet);
		deflectedSpriteGraphic = Data.instance.SpriteEnemyTankSpreadshotBulletDeflected;
		deathName = "TANK";
		eBullets.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 200;
		scaleX = scaleY = 1;
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupBulletSpreadShotTank>();
		group.Construct();
	}
}
