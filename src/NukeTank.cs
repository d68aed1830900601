using System.Collections.Generic;

/// <summary>
/// Nuke truck that drives straight across the arena and leaves on the far side. Knocked out it does
/// not die at once: it rolls on, ticking and flashing for chargeLength seconds, then goes off as a
/// nuke that hurts everything around it, the player included. expSizeMulti scales the blast.
/// On bridge levels (nukeTankSpawnPositionIndex 20) trucks come only from the left and right, along
/// the bridge.
/// </summary>
public class NukeTank : Enemy
{
	public float expSizeMulti = 1;
	public float chargeLength = 2;
	protected bool charging;
	protected float chargeTimer;
	protected float tickTimer;
	protected bool wasOnScreen;
	protected BasicTankWaterTrail waterTrail;
	protected FlxSprite damageOverlayCache;
	protected FlxSprite areaMarker;

	public void Construct()
	{
		base.Construct();

		explosionSize = 6;
		isTank = true;
		isFlying = false;
		enemySpawnMarkerTimerMulti = 1;
		damage = BIG_DAMAGE_50;
		killPoints = 1.5f;
		partsScale = 0.8f;
		spawnDist = 0.52f;
		deathName = "NUKE TRUCK";

		iniSetup();
		animation.add("moving", new List<int>{0, 1}, 10, true);
		animation.play("moving");

		waterTrail = game.waterTrails.recycleFromThis(0);
		if (!waterTrail._constructed)
		{
			waterTrail.Construct();
		}
		waterTrail.reset();
		waterTrail.scaleX = 0.24f + width / waterTrail.width;
		waterTrail.scaleY = 0.24f + height / waterTrail.height;

		game.enemiesDrawGroupGroundUnits.add(this);
	}

	protected virtual void iniSetup()
	{
		loadGraphic(Data.instance.SpriteNukeTankCharge, true);
		loadShadowSprite(Data.instance.SpriteNukeTruckShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteNukeTruckDamage);
		}
		damageOverlay = damageOverlayCache;
	}

	protected void loadAreaMarker(UnityEngine.Sprite graphic)
	{
		areaMarker = FlxNew.Create<FlxSprite>(false);
		areaMarker.Construct(0, 0, graphic);
	}

	public override void reset()
	{
		base.reset();
		setStartHealth(4 * level.nukeTankHealthMulti);
		difficulty = 1 + level.nukeTankDifficultyAdd;
		expSizeMulti = 1;
		ammoSpawnNumber = 3;
		charging = false;
		wasOnScreen = false;
		color = 0xffffff;

		resumeAnimation();
		animation.play("moving");
		waterTrail.revive();
		updateWaterTrail();
		waterTrail.resumeAnimation();
		waterTrail.animation.play("0");
	}

	protected override void setSpawnPosition()
	{
		base.setSpawnPosition();
		if (level.nukeTankSpawnPositionIndex == 20)
		{
			float off = 0.5f * UMath.max(width, height) + 8;
			side = UMath.random() < 0.5f ? 0 : 1;
			_x = side == 0 ? -off : gameSize.x + off;
			_y = 230 + 188 * UMath.random();
		}
	}

	protected override void setStartMovement(float speed)
	{
		this.speed = 80;
		float dir;
		if (level.nukeTankSpawnPositionIndex == 20)
		{
			dir = side == 0 ? 0 : 180;
		}
		else
		{
			// Heads through the middle of the arena, give or take 25 degrees.
			dir = angleTowards(FlxG.center, FlxG.center) + randomRange(25, -25);
		}
		setVelocity(this.speed, dir);
		angle = direction = dir;
	}

	/// <summary>
	/// The killing blow starts the charge instead; damage is ignored while charging.
	/// </summary>
	public override void hurt(float amount)
	{
		if (charging)
		{
			return;
		}
		if (health - amount > 0)
		{
			base.hurt(amount);
			return;
		}
		health = 0;
		setHealthbarAmount();
		damageOverlayTurnON();
		startCharging();
	}

	protected void startCharging()
	{
		charging = true;
		chargeTimer = chargeLength;
		tickTimer = 0;
		pauseAnimation();
		waterTrail.pauseAnimation();
	}

	public override void update()
	{
		if (charging && spawned)
		{
			chargeTimer -= timeElapsed;
			tickTimer -= timeElapsed;
			if (tickTimer < 0)
			{
				// Ticks come faster as the charge runs out, from 0.4 s down to 0.1 s apart.
				tickTimer = scaleclamp(chargeTimer, chargeLength, 0, 0.4f, 0.1f);
				SFX.NukeTruckChargingTickingBeforeExplosion();
				color = color == 0xffffff ? 0xff5050u : 0xffffffu;
			}
			if (chargeTimer <= 0)
			{
				explode();
				kill();
				return;
			}
		}
		else if (!charging)
		{
			angle = getDirection();
		}

		base.update();

		// A truck that has crossed the arena and left it is gone.
		if (spawned)
		{
			if (onScreen(null, -10))
			{
				wasOnScreen = true;
			}
			else if (wasOnScreen && !charging)
			{
				exists = false;
				waterTrail.kill();
			}
		}
	}

	protected virtual void explode()
	{
		NukeExplosion nuke = game.nukeExplosions.recycleFromThis(0);
		if (!nuke._constructed)
		{
			nuke.Construct();
		}
		nuke.reset();
		nuke._x = _x;
		nuke._y = _y;
		nuke.setExplosionSizeAndSpeed(0.8f * expSizeMulti, 2.5f, 2);
		FlxG.camera.shake(0.015f, 0.3f, null, true);
	}

	protected override void createExplosionSound()
	{
		SFX.NukeTruckExplosions();
	}

	protected void updateWaterTrail()
	{
		waterTrail._x = _x;
		waterTrail._y = _y;
		waterTrail.angle = angle;
	}

	public override void kill()
	{
		charging = false;
		color = 0xffffff;
		base.kill();
		waterTrail.kill();
	}

	public override void draw()
	{
		updateWaterTrail();
		if (charging && areaMarker != null)
		{
			// The marker shows where the payload will land, fading in as the charge runs out.
			areaMarker._x = _x;
			areaMarker._y = _y;
			areaMarker.alpha = scaleclamp(chargeTimer, chargeLength, 0, 0.3f, 1);
			areaMarker.draw();
		}
		base.draw();
	}

	public override void destroy()
	{
		if (waterTrail != null)
		{
			waterTrail.destroy();
		}
		waterTrail = null;
		if (areaMarker != null)
		{
			areaMarker.destroy();
		}
		areaMarker = null;
		base.destroy();
	}

	protected override void explodeIntoParts()
	{
	}
}
