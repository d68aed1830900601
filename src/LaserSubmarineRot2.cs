using UnityEngine;

/// <summary>
/// Laser submarine whose turret spins round while it patrols. Once its shot delay is over it
/// charges as soon as the spinning turret points at the player, and holds that aim until it fires.
/// </summary>
public class LaserSubmarineRot2 : LaserSubmarine
{
	public override void update()
	{
		base.update();
		if (onSurface && cs == STATE_MOVING)
		{
			laserTurret.angle = PH.normalizeAngle(laserTurret.angle + 60 * timeElapsed);
		}
	}

	protected override void checkIsPlayerInLine()
	{
		if (shootDelay > 0)
		{
			shootDelay -= timeElapsed;
			return;
		}
		if (onScreen() && UMath.abs(PH.getSmallerAngleDifference(laserTurret.angle, laserTurret.angleTowards(player._x, player._y))) < 10)
		{
			startCharging();
		}
	}
}
