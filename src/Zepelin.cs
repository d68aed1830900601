/*
 * Construct sets the fixed stats, builds the turret and registers the zeppelin, while reset
 * prepares each new life. Each frame, update moves, then may fire, then runs the base update. The
 * zeppelin keeps references to its two live missiles to decide when it may fire again, and kill
 * clears them. Subclasses can change the drawing group, the spawn facing and how missiles are
 * fired through the virtual methods.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flying zeppelin that circles the player at range and, while facing the player, launches a pair
/// of missiles from its flanks. A new pair comes only once both missiles of the last one are gone;
/// they go down with the zeppelin.
/// </summary>
public class Zepelin : Enemy
{
	/// <summary>
	/// The overlay is built only on the first Construct and reused after that; damageOverlay points
	/// at it.
	/// </summary>
	protected FlxSprite damageOverlayCache;
	protected FlxMover zepelinTurret;
	protected ZepelinMissile zepelinMiss1;
	protected ZepelinMissile zepelinMiss2;
	/// <summary>
	/// It scales how fast shootTimer counts down, together with level.shootSpeedMulti, and reset
	/// sets it back to 1.
	/// </summary>
	protected float shootSpeedMulti = 1;
	protected float shootTimer;
	protected float rotSpeed;
	protected float rotateAngle;
	protected float changeRotateAngleTimer;

	/// <summary>
	/// This scratch point is shared by every zeppelin, and fireBullet reads the missile position
	/// from it right after PH.attachToPart.
	/// </summary>
	protected static Point pos = new Point();
	/// <summary>
	/// The two offsets mirror each other across the x axis, so the pair leaves from opposite
	/// flanks.
	/// </summary>
	protected static Point missileOffset1 = new Point(4, -14);
	protected static Point missileOffset2 = new Point(4, 14);
	/// <summary>
	/// The list holds 90 and -90 twice each; the chosen value is added to the bearing toward the
	/// player, which makes the zeppelin circle one way or the other.
	/// </summary>
	protected static ChanceStruct<int> rotateAngles = new ChanceStruct<int>(new List<int>{90, -90, 90, -90}, true);

	public void Construct()
	{
		base.Construct();

		explosionSize = 6;
		smokeSpawnCount = 5;
		enemySpawnMarkerTimerMulti = 1;

		loadGraphic(Data.instance.SpriteZeppelin);
		loadShadowSprite(Data.instance.SpriteZepelinShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageZepelin);
		}
		damageOverlay = damageOverlayCache;

		isFlying = true;
		killPoints = 2;
		setStartHealth(14);
		deathName = "ZEPPELIN";
		difficulty = 1;
		damage = BIG_DAMAGE_50;
		partsScale = 1;
		maskScale = 0.94f;
		spawnDist = 0.9f;

		zepelinTurret = FlxNew.Create<FlxMover>(false);
		zepelinTurret.Construct();
		zepelinTurret.makeRect(32, 26);
		zepelinTurret.originX = 9;

		game.zepelinsAndChinooks.add(this);
		addToDrawingOrderGroup();
	}

	protected virtual void addToDrawingOrderGroup()
	{
		game.enemiesDrawGroupFlyingUnits.add(this);
	}

	protected virtual void setTurretTowardsPlayerWhenSpawned()
	{
		zepelinTurret.angle = angle = angleTowards(player._x, player._y);
	}

	public override void reset()
	{
		base.reset();
		speed = 100;
		shootSpeedMulti = 1;
		// The first pair comes one second after the zeppelin is in place.
		shootTimer = 2;
		// References from the previous life are dropped, so missilesGone holds from the start.
		zepelinMiss1 = zepelinMiss2 = null;
		rotateAngle = rotateAngles.getRndElement(true, false);
		// The circling direction may flip after 4 to 6 seconds, and the new pick can be the same
		// as the old one.
		changeRotateAngleTimer = 4 + UMath.random() * 2;
		setTurretTowardsPlayerWhenSpawned();
	}

	public override void update()
	{
		// It moves before shooting, so the facing test in shoot uses this frame's angle.
		move();
		shoot();
		base.update();
	}

	protected void move()
	{
		float toPlayerAngle = angleTowards(player._x, player._y);

		changeRotateAngleTimer -= timeElapsed;
		if (changeRotateAngleTimer < 0)
		{
			changeRotateAngleTimer = 4 + 2 * UMath.random();
			rotateAngle = rotateAngles.getRndElement(true, false);
		}

		// Sideways thrust makes it circle; it holds 300 to 400 units from the player.
		motion_add(120 * timeElapsed, toPlayerAngle + rotateAngle);
		float dist = distanceTo(player._x, player._y);
		if (dist < 300 && onScreen(null, 100))
		{
			motion_add(200 * timeElapsed, toPlayerAngle + 180);
		}
		else if (dist > 400 || !onScreen(null, 50))
		{
			motion_add(200 * timeElapsed, toPlayerAngle);
		}

		// The turn rate grows with the gap. A gap of 20° or less gives 20, 180° gives 120, and
		// 100° gives 20 + 80/160 × 100 = 70.
		rotSpeed = scaleclamp(UMath.abs(PH.getSmallerAngleDifference(angle, toPlayerAngle)), 20, 180, 20, 120);
		angle = rotateTowardAngle(angle, toPlayerAngle, rotSpeed);
		zepelinTurret.angle = angle;

		// The speed is capped only after all of this frame's pushes have been added.
		limitVelocity(70);
	}

	protected bool missilesGone()
	{
		// A missile counts as gone if it was never fired or no longer exists, for example after
		// being shot down or leaving the screen.
		return (zepelinMiss1 == null || !zepelinMiss1.exists) && (zepelinMiss2 == null || !zepelinMiss2.exists);
	}

	protected void shoot()
	{
		// The timer stays paused while the zeppelin is off view or a pair is still flying.
		if (!onScreen(null, 40) || !missilesGone())
		{
			return;
		}
		shootTimer -= shootSpeedMulti * level.shootSpeedMulti * timeElapsed;
		// With both multipliers at 1, a pair follows 3 seconds of running timer, but only if the
		// zeppelin faces within 30° of the player and player.CheckCanIShootAtPlayer agrees.
		if (shootTimer < 0 && UMath.abs(PH.getSmallerAngleDifference(angle, angleTowardsPlayer())) < 30 && player.CheckCanIShootAtPlayer(this, 150))
		{
			shootTimer = 3;
			shootBullets();
		}
	}

	protected virtual void shootBullets()
	{
		zepelinMiss1 = fireBullet(angle, missileOffset1);
		zepelinMiss2 = fireBullet(angle, missileOffset2);
		SFX.ShootMissilesZepelin();
	}

	protected virtual ZepelinMissile fireBullet(float direction = 0f, Point offset = null, float damageMulti = 1f)
	{
		ZepelinMissile missile = level.spawnEnemy(typeof(ZepelinMissile), true) as ZepelinMissile;
		PH.attachToPart(missile, this, offset, angle, pos);
		missile.x = pos.x;
		missile.y = pos.y;
		missile.isHoming = true;
		// The missile steers and flies along direction, and angle only starts out equal to it.
		missile.angle = missile.direction = direction;
		return missile;
	}

	public override void kill()
	{
		// Live missiles die with the zeppelin, and the references are cleared so a reused zeppelin
		// starts without them.
		if (zepelinMiss1 != null && zepelinMiss1.exists)
		{
			zepelinMiss1.kill();
		}
		if (zepelinMiss2 != null && zepelinMiss2.exists)
		{
			zepelinMiss2.kill();
		}
		zepelinMiss1 = zepelinMiss2 = null;
		base.kill();
	}

	public override void destroy()
	{
		// The field is set to null so that a second destroy skips the turret.
		if (zepelinTurret != null)
		{
			zepelinTurret.destroy();
		}
		zepelinTurret = null;
		base.destroy();
	}

	/// <summary>
	/// The override is left empty, so the base class's part explosion never runs for a zeppelin.
	/// </summary>
	protected override void explodeIntoParts()
	{
	}
}
