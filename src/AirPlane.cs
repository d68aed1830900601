/*
 * Construct has iniSetup load the art, health and move logic, which subclasses swap through
 * createMoveLogic and loadTrailGraphic. Each update moves the plane by its logic before the base
 * update, then plays a sound when the plane first comes on screen after spawning, and runs the
 * shooting state. That state has two phases held in fields: shootTimer counts down to a burst,
 * then burstCount and burstTimer pace that burst's bullets. draw places the trail at the tail and
 * draws it before the plane.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Electric fighter plane flown by AirplaneMoveLogic: it chases the player, circles beside them and
/// breaks away after a propeller hit. On screen, whenever its nose points at the player, it fires
/// short bursts of soldier bullets. A trail follows its tail.
/// </summary>
public class AirPlane : Enemy
{
	/// <summary>
	/// Kept across iniSetup calls, so each plane builds its overlay sprite only while this is null.
	/// </summary>
	protected FlxSprite damageOverlayCache;
	protected AirplaneTrailEffect trail;
	protected bool wasOnScreen;
	protected bool canShoot = true;
	protected float shootTimer;
	protected int burstCount;
	protected float burstTimer;

	/// <summary>
	/// Shared by every plane: pos and bulletPos are rewritten on each use, and trailOffset is the
	/// fixed offset handed to attachToPart.
	/// </summary>
	protected static Point pos = new Point(0, 0);
	protected static Point trailOffset = new Point(-14, 0);
	protected static Point bulletPos = new Point(0, 0);
	protected static Point bulletOff = new Point(0, 0);

	public void Construct()
	{
		base.Construct();

		enemySpawnMarkerTimerMulti = 1;
		isFlying = true;
		damage = MEDIUM_DAMAGE_40;
		partsScale = 1;
		spawnDist = 0.8f;

		iniSetup();

		trail = FlxNew.Create<AirplaneTrailEffect>(false);
		trail.Construct();
		// The trail gets its art before its reset; a subclass that overrides loadTrailGraphic with
		// nothing leaves the trail without art.
		loadTrailGraphic();
		trail.reset();
		trail.parent = this;

		game.enemiesDrawGroupFlyingUnits.add(this);
	}

	protected virtual void iniSetup()
	{
		loadGraphic(Data.instance.SpriteAirPlaneNormal, true);
		animation.add("flying", new List<int>{0, 1}, 20, true);
		animation.play("flying");
		loadShadowSprite(Data.instance.SpriteAirplaneShooterShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteAirplaneElectricDamage);
		}
		damageOverlay = damageOverlayCache;

		killPoints = 1;
		setStartHealth(4);
		deathName = "AIRPLANE";
		difficulty = 1;

		movementLogic = createMoveLogic();
	}

	protected virtual MoveLogic createMoveLogic()
	{
		AirplaneMoveLogic logic = FlxNew.Create<AirplaneMoveLogic>(false);
		logic.Construct();
		return logic;
	}

	protected virtual void loadTrailGraphic()
	{
		trail.loadGraphic(Data.instance.SpriteAirplaneElectricTrailEffect);
	}

	public override void reset()
	{
		base.reset();
		trail.reset();
		wasOnScreen = false;
		// The first burst waits one to two seconds after a reset.
		shootTimer = 1 + UMath.random();
		burstCount = 0;
	}

	public override void update()
	{
		movementLogic.moveObject();
		base.update();

		bool isOnSreen = onScreen(null, -20);
		// The sound plays only on the frame the plane crosses onto the screen, and only once it
		// has spawned.
		if (isOnSreen && !wasOnScreen && spawned)
		{
			SFX.AirplaneEnteredScreenAfterSpawned();
		}
		wasOnScreen = isOnSreen;

		if (canShoot && isOnSreen)
		{
			shoot();
		}
	}

	/// <summary>
	/// The timer runs only while the nose points within 30 degrees of the player; each burst is three
	/// bullets 0.1 s apart.
	/// </summary>
	protected virtual void shoot()
	{
		// Mid-burst the aim is not checked; burstTimer starts at 0, so the first bullet fires on
		// the next frame, then one every 0.1 s until all three are out.
		if (burstCount > 0)
		{
			burstTimer -= timeElapsed;
			if (burstTimer < 0)
			{
				burstTimer = 0.1f;
				burstCount--;
				fireBullet();
			}
			return;
		}
		if (UMath.abs(PH.getSmallerAngleDifference(angle, angleTowardsPlayer())) < 30)
		{
			// Scaled by the level: with a multiplier of 2, a 1.6 s wait lasts 0.8 s.
			shootTimer -= level.shootSpeedMulti * timeElapsed;
			// If the player check fails, the timer stays below zero and the burst starts on the
			// first frame it passes.
			if (shootTimer < 0 && player.CheckCanIShootAtPlayer(this, 150))
			{
				shootTimer = 1.6f + UMath.random() * 0.8f;
				burstCount = 3;
				burstTimer = 0;
			}
		}
	}

	protected void fireBullet()
	{
		SoldierBullet bullet = game.soldierBullets.recycleFromThis(0);
		if (!bullet._constructed)
		{
			bullet.Construct();
		}
		bullet.reset();
		// Bullets leave 12 units ahead of the plane along its heading, up to 5 degrees off it, at
		// 1.4 times the bullet's own speed.
		bulletPos.setTo(_x + lengthdir_x(12, angle), _y + lengthdir_y(12, angle));
		bullet.setPositionRelativeToParent(bulletPos, 0, bulletOff, this);
		bullet.direction = angle + randomRange(5, -5);
		bullet.setVelocity(bullet.speed * 1.4f, bullet.direction);
		bullet.angle = bullet.direction;
	}

	public override void onHit(FlxSprite _object)
	{
		if (_object.tag != Tags.PROPELER)
		{
			base.onHit(_object);
		}
		else
		{
			// Propeller hits only do half their damage to planes.
			hurt(_object.damage * 0.5f);
		}
	}

	public override void draw()
	{
		PH.attachToPart(trail, this, trailOffset, angle, pos);
		trail.x = pos.x;
		trail.y = pos.y;
		trail.angle = angle;
		trail.alphaMult = alpha;
		trail.draw();

		base.draw();
	}

	public override void destroy()
	{
		if (trail != null)
		{
			trail.destroy();
		}
		trail = null;
		base.destroy();
	}

	protected override void explodeIntoParts()
	{
	}
}
