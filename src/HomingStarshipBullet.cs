/// <summary>
/// Starship shot that turns toward the player for its first 1.5 s, then flies straight on.
/// </summary>
public class HomingStarshipBullet : StarShipBullet
{
	protected float homingTimer;

	public override void reset()
	{
		base.reset();
		homingTimer = 1.5f;
	}

	public override void update()
	{
		if (homingTimer > 0 && !deflected)
		{
			homingTimer -= timeElapsed;
			setVelocity(totalVelocity(), rotateTowardAngle(getDirection(), angleTowardsPlayer(), 90));
		}
		base.update();
	}
}
