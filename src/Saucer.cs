/*
 * The saucer runs a three-state cycle in update: it moves to a point picked by startMoving,
 * charges in place, then fires a laser that sweeps across the player. When the beam ends,
 * startMoving picks a new spot and the cycle repeats. The saucer owns its TankLaser and adds it to
 * eBullets. Update advances laserAngle, while draw places the beam from that angle, so the beam
 * follows the saucer each frame. Kill and destroy take the laser down with the saucer.
 */
using UnityEngine;

/// <summary>
/// Spinning alien saucer. It glides to a spot 150 to 250 units from the player, stops, flashes while
/// it charges, then sweeps its laser beam through a 90 degree arc across the player.
/// </summary>
public class Saucer : Enemy
{
	protected TankLaser laser;
	protected Point targetPoint = new Point(0, 0);
	protected float stateTimer;
	protected float laserAngle;
	protected float sweepDir;

	protected int STATE_MOVING = 0;
	protected int STATE_CHARGING = 1;
	protected int STATE_FIRING = 2;

	protected static Point pos = new Point(0, 0);
	protected static Point laserOff = new Point(0, 0);

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteSaucer);

		enemySpawnMarkerTimerMulti = 1;
		isFlying = true;
		killPoints = 1.5f;
		setStartHealth(5);
		deathName = "SAUCER";
		difficulty = 1;
		damage = MEDIUM_DAMAGE_40;
		partsScale = 1;
		setAngleToDamageOverlay = false;

		laser = FlxNew.Create<TankLaser>(false);
		laser.Construct();
		laser.loadGraphic(Data.instance.SpriteSaucerLaser);
		laser.originX = 0;
		eBullets.add(laser);
		laser.exists = false;

		game.enemiesDrawGroupFlyingUnits.add(this);
	}

	public override void reset()
	{
		base.reset();
		angularVelocity = 180;
		color = 0xffffff;
		laser.exists = false;
		startMoving();
	}

	protected void startMoving()
	{
		cs = STATE_MOVING;
		stateTimer = 4;
		// The angle points from the player toward the arena centre, give or take 70 degrees. If
		// the player is left of centre, the spot lies mostly to their right.
		float a = player.angleTowards(FlxG.center, FlxG.center) + randomRange(70, -70);
		float d = randomRange(150, 250);
		targetPoint.x = player._x + lengthdir_x(d, a);
		targetPoint.y = player._y + lengthdir_y(d, a);
	}

	public override void update()
	{
		base.update();
		if (!spawned)
		{
			return;
		}

		stateTimer -= timeElapsed;
		if (cs == STATE_MOVING)
		{
			motion_add(300 * timeElapsed, angleTowards(targetPoint.x, targetPoint.y));
			limitVelocity(110);
			// Gives up on a spot it cannot reach in 4 seconds.
			if ((distanceTo(targetPoint.x, targetPoint.y) < 20 || stateTimer < 0) && onScreen(null, 20))
			{
				cs = STATE_CHARGING;
				// A higher shootSpeedMulti shortens the charge: 0.8 s at 1, 0.4 s at 2.
				stateTimer = 0.8f / level.shootSpeedMulti;
				velocity.x = velocity.y = 0;
			}
		}
		else if (cs == STATE_CHARGING)
		{
			// The int cast of stateTimer*10 changes every 0.1 s, so the colour flips between green
			// and white ten times a second.
			color = (int)(stateTimer * 10) % 2 == 0 ? 0x80ff80u : 0xffffffu;
			if (stateTimer < 0)
			{
				color = 0xffffff;
				cs = STATE_FIRING;
				stateTimer = 1.2f;
				sweepDir = UMath.random() < 0.5f ? 1 : -1;
				// The beam starts 45 degrees to one side of the player. At 75 degrees a second for
				// 1.2 s it turns 90 degrees, ending 45 degrees past the player on the other side.
				laserAngle = angleTowardsPlayer() - sweepDir * 45;
				laser.reset();
				laser.exists = true;
				SFX.LaserTankReleasesLaser();
			}
		}
		else if (cs == STATE_FIRING)
		{
			laserAngle += sweepDir * 75 * timeElapsed;
			// The beam ends early if it has hit the player or was deflected.
			if (stateTimer < 0 || !laser.exists || laser.deflected)
			{
				laser.exists = false;
				startMoving();
			}
		}
	}

	public override void draw()
	{
		if (cs == STATE_FIRING && laser.exists)
		{
			pos.setTo(_x, _y);
			// laserOff stays zero, so the beam is anchored at the saucer's centre, and originX 0
			// makes it extend outward from there.
			laser.setPositionRelativeToParent(pos, laserAngle, laserOff, this);
			laser.angle = laserAngle;
		}
		base.draw();
	}

	public override void kill()
	{
		laser.exists = false;
		base.kill();
	}

	public override void destroy()
	{
		if (laser != null)
		{
			laser.destroy();
		}
		laser = null;
		base.destroy();
	}

	/// <summary>
	/// The empty override leaves no parts when the saucer dies.
	/// </summary>
	protected override void explodeIntoParts()
	{
	}
}
