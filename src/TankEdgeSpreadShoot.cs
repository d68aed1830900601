/*
 * Drives a ground tank through a repeating cycle: it drives a leg of its edge route, stops, tracks
 * the player with its turret until aiming has built up, then fires one volley and drives again.
 * update runs this as a three-state machine in cs, and the movement logic's moveTimer tells it
 * when a leg is done. Construct builds the owned turret weapon and pooled water trail, reset
 * returns both to the moving state, and kill and destroy tear them down with the tank.
 */
using System.Collections.Generic;

/// <summary>
/// Tank that keeps to the edges of the field (TankEdgeMoveLogic) and, after each move, stops, turns
/// its turret on the player and fires a five-bullet fan.
/// </summary>
public class TankEdgeSpreadShoot : Enemy
{
	protected BasicTankWaterTrail waterTrail;
	protected FlxSprite damageOverlayCache;
	protected float aimingTimer;
	protected float aimingLength = 1;

	/// <summary>
	/// The cycle runs moving, then aiming, then shooting, then moving again, and shooting lasts a
	/// single frame.
	/// </summary>
	protected static int STATE_MOVING = 0;
	protected static int STATE_AIMING = 1;
	protected static int STATE_SHOOTING = 2;

	public void Construct()
	{
		base.Construct();

		explosionSize = 6;
		isTank = true;
		enemySpawnMarkerTimerMulti = 1;
		isFlying = false;

		loadGraphic(Data.instance.SpriteEnemyTankSpreadshot, true);
		animation.add("moving", new List<int>{0, 1}, 10, true);
		animation.play("moving");
		loadShadowSprite(Data.instance.SpriteEnemyTankSpreadshotShadow);
		// The overlay is built once per object and kept, so a second Construct on the same
		// instance reuses it.
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyTankSpreadshotDamaged);
		}
		damageOverlay = damageOverlayCache;

		damage = BIG_DAMAGE_50;
		difficulty = 1.25f;
		killPoints = 1.5f;
		setStartHealth(7 * level.tankHealthMulti);
		deathName = "TANK";
		partsScale = 0.8f;
		spawnDist = 0.52f;

		movementLogic = FlxNew.Create<TankEdgeMoveLogic>(false);
		(movementLogic as TankEdgeMoveLogic).Construct();

		weapon = FlxNew.Create<TankTurretSpreadShot>(false);
		(weapon as TankTurretSpreadShot).Construct(this);
		weapon.parent = this;

		waterTrail = game.waterTrails.recycleFromThis(0);
		if (!waterTrail._constructed)
		{
			waterTrail.Construct();
		}
		waterTrail.reset();
		// The trail is scaled from the tank's size plus a 0.24 margin, so it stays a little larger
		// than the hull.
		waterTrail.scaleX = 0.24f + width / waterTrail.width;
		waterTrail.scaleY = 0.24f + height / waterTrail.height;

		game.enemiesDrawGroupGroundUnits.add(this);
	}

	protected void updateWaterTrail()
	{
		waterTrail._x = _x;
		waterTrail._y = _y;
		waterTrail.angle = angle;
	}

	public override void reset()
	{
		base.reset();
		cs = 0;
		weapon.reset();
		aimingTimer = 0;
		velocity.x = velocity.y = 0;
		weapon.angle = direction = angle;

		resumeAnimation();
		waterTrail.revive();
		updateWaterTrail();
		waterTrail.resumeAnimation();
		waterTrail.animation.play("0");

		cs = STATE_MOVING;
		animation.play("moving");
	}

	public override void update()
	{
		TankEdgeMoveLogic moveLogic = movementLogic as TankEdgeMoveLogic;

		if (cs == STATE_MOVING)
		{
			// Speed climbs at 300 per second up to 120, so from the standstill set after each
			// volley full speed takes 0.4 s.
			speed += 300 * timeElapsed;
			if (speed > 120)
			{
				speed = 120;
			}
			moveLogic.moveObject();
			weapon.angle = rotateTowardAngle(weapon.angle, angle, 200);

			// For example, moveLength 2 with a rebalance value of 1 stops the tank after 1.8 s,
			// and rage mode cuts that to 0.36 s.
			float m = moveLogic.moveLength * 0.9f * Const.REBALANCE_ATTACKING_VALUE;
			if (inRageMode)
			{
				m *= 0.2f;
			}
			if (moveLogic.moveTimer >= m)
			{
				cs = STATE_AIMING;
				aimingTimer = 0;
				velocity.x = velocity.y = 0;
				pauseAnimation();
				waterTrail.pauseAnimation();
			}
		}
		else if (cs == STATE_AIMING)
		{
			// Aiming only builds while the player can be shot at within range 150, though the
			// turret keeps turning toward them.
			if (player.CheckCanIShootAtPlayer(this, 150))
			{
				aimingTimer += level.shootSpeedMulti * 1.6f * timeElapsed;
			}
			weapon.angle = weapon.rotateTowardAngle(weapon.angle, weapon.angleTowards(player._x, player._y), 240);
			// With aimingLength 1, shootSpeedMulti 1 and a rebalance value of 1, firing comes
			// after 1 / 1.6 = 0.625 s of clear aim.
			if (aimingTimer >= aimingLength * Const.REBALANCE_ATTACKING_VALUE)
			{
				cs = STATE_SHOOTING;
			}
		}
		else if (cs == STATE_SHOOTING)
		{
			weapon.shootBullets();
			cs = STATE_MOVING;
			moveLogic.moveTimer = 0;
			resumeAnimation();
			animation.play("moving");
			waterTrail.resumeAnimation();
			waterTrail.animation.play("0");
			// Zeroing speed restarts the ramp-up, and rage mode ends after a single volley.
			speed = 0;
			inRageMode = false;
		}

		base.update();
	}

	public override void kill()
	{
		base.kill();
		// The weapon and trail belong to this tank, so they are killed along with it.
		weapon.kill();
		waterTrail.kill();
	}

	public override void destroy()
	{
		if (weapon != null)
		{
			weapon.destroy();
		}
		weapon = null;
		if (waterTrail != null)
		{
			waterTrail.destroy();
		}
		waterTrail = null;
		base.destroy();
	}

	protected override void explodeIntoParts()
	{
	}

	public override void draw()
	{
		// The trail is placed at draw time so it matches the position reached in this frame's
		// update.
		updateWaterTrail();
		base.draw();
		weapon.draw();
	}
}
