/// <summary>
/// Laser beam of the laser tank's turret. It does not move and the propeller cannot deflect it.
/// </summary>
public class TankLaser : EnemyBullet
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteTankLaser);
		originX = 0;
		pushPlayerOnHit = false;
		deathName = "TANK";
	}

	public override void reset()
	{
		base.reset();
		scaleX = scaleY = 1;
	}
}
