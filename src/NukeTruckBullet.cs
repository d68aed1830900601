/// <summary>
/// Shot of the nuke bullet truck, held in its own static pool.
/// </summary>
public class NukeTruckBullet : EnemyBullet
{
	public static FlxTypedGroupNukeTruckBullet group;

	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemyNukeBulletTruckBullet);
		deflectedSpriteGraphic = Data.instance.SpriteEnemyNukeBulletTruckBulletDeflected;
		deathName = "TANK";
		eBullets.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 150;
		scaleX = scaleY = 1;
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupNukeTruckBullet>();
		group.Construct();
	}
}
