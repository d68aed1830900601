/*
 * Runs a flying enemy that spins at 30 degrees a second, hovers in a band around the player and
 * owns six pooled StarShipShield parts. reset hands out the parts 60 degrees apart, and reset and
 * kill both release them through removeShields. Once spawned, update steers and counts down the
 * shot timer, then shootBullets fires either a ring of six plain bullets or three homing ones.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slow alien starship ringed by six shield parts that turn with it. It keeps about 220 units from
/// the player and fires a ring of bullets through its shields; every few volleys (the shields'
/// shared aim counter) it sends homing bullets at the player instead. Its shields go down with it.
/// </summary>
public class StarShip : Enemy
{
	protected FlxSprite middle;
	/// <summary>
	/// Lists only the parts from the last reset; one may since have been recycled for another ship,
	/// which is why removeShields checks parent.
	/// </summary>
	protected List<StarShipShield> shields = new List<StarShipShield>();
	protected float shootTimer;

	protected static int SHIELDS_COUNT = 6;

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteStarShip);
		loadShadowSprite(Data.instance.SpriteStarshipShadow);
		middle = FlxNew.Create<FlxSprite>(false);
		middle.Construct(0, 0, Data.instance.SpriteStarShipMiddle);

		enemySpawnMarkerTimerMulti = 1;
		isFlying = true;
		explosionSize = 6;
		killPoints = 3;
		setStartHealth(10);
		deathName = "STARSHIP";
		difficulty = 1.5f;
		damage = BIG_DAMAGE_50;
		partsScale = 1.2f;
		spawnDist = 0.9f;

		game.enemiesDrawGroupFlyingUnits.add(this);
	}

	public override void reset()
	{
		base.reset();
		shootTimer = 1.5f;
		angularVelocity = 30;

		// Released first because a recycled ship may still list parts from its previous life.
		removeShields();
		for (int i = 0; i < SHIELDS_COUNT; i++)
		{
			StarShipShield shieldPart = game.starShipShields.recycleFromThis(0);
			if (!shieldPart._constructed)
			{
				shieldPart.Construct();
			}
			shieldPart.reset();
			shieldPart.parent = this;
			// i * 60 gives start angles 0, 60, ..., 300.
			shieldPart.startAngle = i * 360f / SHIELDS_COUNT;
			shieldPart.startSpawnMarkerTimer = startSpawnMarkerTimer;
			shields.Add(shieldPart);
		}
	}

	protected void removeShields()
	{
		for (int i = 0; i < shields.Count; i++)
		{
			if (shields[i].parent == this)
			{
				shields[i].exists = false;
			}
		}
		shields.Clear();
	}

	public override void update()
	{
		base.update();
		if (!spawned)
		{
			return;
		}

		float toPlayer = angleTowardsPlayer();
		float dist = distanceTo(player._x, player._y);
		// Closes in beyond 260 units or when more than 40 off screen, backs off under 180, and
		// between 180 and 260 only coasts; the speed is capped at 50 either way.
		if (dist > 260 || !onScreen(null, 40))
		{
			motion_add(80 * timeElapsed, toPlayer);
		}
		else if (dist < 180)
		{
			motion_add(80 * timeElapsed, toPlayer + 180);
		}
		limitVelocity(50);

		if (onScreen(null, 20))
		{
			shootTimer -= level.shootSpeedMulti * timeElapsed;
			if (shootTimer < 0)
			{
				// The next wait is 1.5 to 2 s, counted in time already scaled by
				// level.shootSpeedMulti.
				shootTimer = 1.5f + UMath.random() * 0.5f;
				shootBullets();
			}
		}
	}

	protected void shootBullets()
	{
		// The counter is static, so volleys from every StarShip add to the same count.
		StarShipShield.aimAtPlayerCounter++;
		if (StarShipShield.aimAtPlayerCounter >= StarShipShield.aimAtPlayerValue)
		{
			StarShipShield.aimAtPlayerCounter = 0;
			StarShipShield.aimAtPlayerValue = StarShipShield.aimAtPlayerValues.getRndElement();
			for (int i = 0; i < 3; i++)
			{
				HomingStarshipBullet bullet = game.starshipHomingBullets.recycleFromThis(0);
				if (!bullet._constructed)
				{
					bullet.Construct();
				}
				bullet.reset();
				bullet._x = _x;
				bullet._y = _y;
				// Shots go at the player's direction minus 30, plus 0 and plus 30 degrees, at 1.5
				// times their normal speed.
				bullet.direction = angleTowardsPlayer() - 30 + i * 30;
				bullet.setVelocity(bullet.speed * 1.5f, bullet.direction);
				bullet.angle = bullet.direction;
			}
			return;
		}
		// The ring leaves between the shield parts.
		for (int i = 0; i < SHIELDS_COUNT; i++)
		{
			StarShipBullet bullet = game.starshipBullets.recycleFromThis(0);
			if (!bullet._constructed)
			{
				bullet.Construct();
			}
			bullet.reset();
			bullet._x = _x;
			bullet._y = _y;
			// (i + 0.5) * 60 puts the shots at 30, 90, ..., 330 degrees past the ship's angle,
			// half a step off the shields' start angles.
			bullet.direction = angle + (i + 0.5f) * 360f / SHIELDS_COUNT;
			bullet.setVelocity(bullet.speed, bullet.direction);
			bullet.angle = bullet.direction;
		}
	}

	public override void draw()
	{
		base.draw();
		middle._x = _x;
		middle._y = _y;
		// Turns twice as far as the ship, the other way, and copies its alpha so both fade
		// together.
		middle.angle = -2 * angle;
		middle.alpha = alpha;
		middle.draw();
	}

	protected override void createExplosionSound()
	{
		SFX.ExplosionEffectStarship();
	}

	public override void kill()
	{
		removeShields();
		base.kill();
	}

	public override void destroy()
	{
		if (middle != null)
		{
			middle.destroy();
		}
		middle = null;
		shields = null;
		base.destroy();
	}

	/// <summary>
	/// Left empty, so this ship breaks into no parts when it dies.
	/// </summary>
	protected override void explodeIntoParts()
	{
	}
}
