/// <summary>
/// Laser beam a submarine turret holds at its muzzle and shows or hides itself. It does not move
/// and the propeller cannot deflect it.
/// </summary>
public class LaserSubmarineLaser : EnemyBullet
{
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteLaserSubmarineLaser);
		// The beam reaches out from the muzzle, so it turns and stretches about its near end.
		originX = 0;
		pushPlayerOnHit = false;
		deathName = "SUBMARINE";
	}

	public override void reset()
	{
		base.reset();
		scaleX = scaleY = 1;
	}
}
