/// <summary>
/// Basic tank whose attack is a burst: after aiming it fires four aimed shots in a row, tracking the
/// player with its turret between them, then drives on.
/// </summary>
public class MultiShotTank : BasicTank
{
	protected static int STATE_BURST = 3;
	protected int burstLeft;
	protected float burstTimer;

	private static Point bulletPos = new Point(0, 0);
	private static Point bulletOff = new Point(0, 0);

	protected override void iniSetup()
	{
		base.iniSetup();
		name = "Multi Shot Tank";
		difficulty = 1.5f;
		killPoints = 2;
		setStartHealth(9 * level.tankHealthMulti);
	}

	public override void update()
	{
		if (cs == STATE_SHOOTING)
		{
			cs = STATE_BURST;
			burstLeft = inRageMode ? 6 : 4;
			burstTimer = 0;
		}

		if (cs == STATE_BURST)
		{
			weapon.angle = weapon.rotateTowardAngle(weapon.angle, weapon.angleTowards(player._x, player._y), 120);
			burstTimer -= level.shootSpeedMulti * timeElapsed;
			if (burstTimer <= 0)
			{
				burstTimer = 0.18f;
				fireBurstBullet();
				burstLeft--;
				if (burstLeft <= 0)
				{
					// Back to moving from a standstill, as a basic tank does after its shot.
					cs = STATE_MOVING;
					(movementLogic as TankMoveLogic).moveTimer = 0;
					resumeAnimation();
					animation.play("moving");
					waterTrail.resumeAnimation();
					waterTrail.animation.play("0");
					speed = 0;
					inRageMode = false;
				}
			}
		}

		base.update();
	}

	protected void fireBurstBullet()
	{
		FlxG.camera.shake(0.005f, 0.15f);
		SFX.BasicTankFiresBullet();

		TankBurstBullet bullet = game.tankBurstBullets.recycleFromThis(0);
		if (!bullet._constructed)
		{
			bullet.Construct();
		}
		bullet.reset();
		bulletPos.setTo(weapon._x + lengthdir_x(14, weapon.angle), weapon._y + lengthdir_y(14, weapon.angle));
		bullet.setPositionRelativeToParent(bulletPos, 0, bulletOff, this);
		bullet.direction = weapon.angle + randomRange(4, -4);
		bullet.setVelocity(bullet.speed, bullet.direction);
		bullet.angle = bullet.direction;
	}
}
