/// <summary>
/// Tank shell, from the tankBullets pool.
/// </summary>
public class TankBullet : EnemyBullet
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteTankBullet);
		deflectedSpriteGraphic = Data.instance.SpriteTankBulletDeflected;
		deathName = "TANK";
		eBullets.add(this);
	}

	public override void reset()
	{
		base.reset();
		speed = 200;
		scaleX = scaleY = 1;
	}
}
