using UnityEngine;

/// <summary>
/// Laser submarine with a rotating turret: it need not line up with the player. Once its shot delay
/// is over it charges whenever the player is within 260 units, the turret tracking them all the
/// while, and fires where the turret points.
/// </summary>
public class LaserSubmarineRot : LaserSubmarine
{
	public override void update()
	{
		base.update();
		if (onSurface && cs != STATE_SHOOTING)
		{
			float turnSpeed = cs == STATE_CHARGING ? 90 : 45;
			laserTurret.angle = rotateTowardAngle(laserTurret.angle, laserTurret.angleTowards(player._x, player._y), turnSpeed);
		}
	}

	protected override void checkIsPlayerInLine()
	{
		if (shootDelay > 0)
		{
			shootDelay -= timeElapsed;
			return;
		}
		if (onScreen() && distanceTo(player._x, player._y) < 260)
		{
			startCharging();
		}
	}
}
