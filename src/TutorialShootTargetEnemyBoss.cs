/*
 * Runs a tutorial boss that sways across the arena and fires volleys of fanned bullet rows. update
 * moves it each frame and calls shoot, which either continues a running volley or counts down to a
 * new one. fireRow draws bullets from the shared soldier bullet pool. The propeller sprite is
 * owned here, drawn over the body, and destroyed with it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Practice boss for the deflecting tutorials. It hovers near the top of the arena (and, with
/// changesSide, swaps to the bottom and back) and fires volleys of shootsXRowsOfBulletsInRow rows,
/// each a fan of bulletsAmount bullets across shootingAngleRange degrees aimed at the player. It
/// holds fire while the player's special is below minPlayerSpecialThatTriggersShootingFreeze of the
/// maximum, so the player can charge up. Hits only flash it; the level removes it.
/// </summary>
public class TutorialShootTargetEnemyBoss : Enemy
{
	/// <summary>
	/// Filled by CreateGroup.
	/// </summary>
	public static FlxTypedGroupTutorialShootTargetEnemyBoss group;

	public bool canShoot = true;
	public bool changesSide;
	public int shootsXRowsOfBulletsInRow = 6;
	public int bulletsAmount = 12;
	public int shootingAngleRange = 45;
	public float minPlayerSpecialThatTriggersShootingFreeze;

	protected FlxSprite propellers;
	protected FlxSprite damageOverlayCache;
	protected float shootTimer;
	protected int rowsLeft;
	protected float rowTimer;
	protected float rowAngle;
	protected float sideTimer;
	protected bool onBottom;
	protected float swayTimer;

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteEnemyTargetTutorial2Boss);
		loadShadowSprite(Data.instance.SpriteEnemyTargetTutorial2BossShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyTargetTutorial2BossDamaged);
		}
		damageOverlay = damageOverlayCache;

		propellers = FlxNew.Create<FlxSprite>(false);
		propellers.Construct(0, 0);
		propellers.loadGraphic(Data.instance.SpriteEnemyTargetTutorial2BossPropellers, true);
		propellers.animation.add("spin", new List<int>{0, 1}, 30, true);
		propellers.animation.play("spin");

		isFlying = true;
		killPoints = 0;
		killValue = 0;
		setStartHealth(100);
		deathName = "TARGET BOSS";
		difficulty = 0;
		damage = MEDIUM_DAMAGE_40;
		partsScale = 1.5f;
		explosionSize = 8;

		game.enemiesDrawGroupFlyingBossUnits.add(this);
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupTutorialShootTargetEnemyBoss>();
		group.Construct();
	}

	public override void reset()
	{
		base.reset();
		// shootTimer only counts down while shooting is allowed, so this 2 s delay can stretch
		// while the freeze holds.
		shootTimer = 2;
		rowsLeft = 0;
		sideTimer = 8;
		onBottom = false;
		swayTimer = 0;
	}

	protected override void setStartMovement(float speed)
	{
		velocity.x = velocity.y = 0;
	}

	public override void hurt(float amount)
	{
		// base.hurt is never called, so health stays at its starting 100 whatever hits it.
		damageOverlayTurnON();
	}

	protected override void spawnAmmoManager()
	{
	}

	public override void update()
	{
		base.update();
		if (!spawned)
		{
			return;
		}

		if (changesSide)
		{
			sideTimer -= timeElapsed;
			if (sideTimer < 0)
			{
				sideTimer = 8;
				onBottom = !onBottom;
			}
		}
		// Vertically it hovers 90 from the top or bottom edge, approached at 160 per second.
		// Horizontally it chases a sine sway of 120 either side of the centre, about 12.6 s per
		// cycle, at 100 per second.
		float hoverY = onBottom ? gameSize.y - 90 : 90;
		_y = PH.towardValue(_y, hoverY, 160 * timeElapsed);
		swayTimer += timeElapsed;
		_x = PH.towardValue(_x, gameSize.x * 0.5f + 120 * UMath.sin(swayTimer * 0.5f), 100 * timeElapsed);

		shoot();
	}

	protected void shoot()
	{
		// A running volley keeps firing every 0.25 s even if canShoot turns off or special drops.
		// For six rows, the first fires on the next frame, since rowTimer starts at 0, and the
		// rest follow over 1.25 s.
		if (rowsLeft > 0)
		{
			rowTimer -= timeElapsed;
			if (rowTimer < 0)
			{
				rowTimer = 0.25f;
				rowsLeft--;
				fireRow();
			}
			return;
		}
		// For example, with a value of 0.5, shooting and its countdown pause while special is
		// below half of MAX_SPECIAL.
		if (!canShoot || player.special < minPlayerSpecialThatTriggersShootingFreeze * player.MAX_SPECIAL)
		{
			return;
		}
		shootTimer -= timeElapsed;
		if (shootTimer < 0)
		{
			// The 2.5 s counts down only once rowsLeft is back to 0, so the gap runs from the last
			// row of a volley.
			shootTimer = 2.5f;
			rowsLeft = shootsXRowsOfBulletsInRow;
			rowTimer = 0;
			// The aim is taken once per volley, so every row uses the same direction even if the
			// player moves.
			rowAngle = angleTowardsPlayer();
		}
	}

	protected void fireRow()
	{
		SFX.ShootBulletsTutorial2Boss();
		for (int i = 0; i < bulletsAmount; i++)
		{
			SoldierBullet bullet = game.soldierBullets.recycleFromThis(0);
			if (!bullet._constructed)
			{
				bullet.Construct();
			}
			bullet.reset();
			bullet._x = _x;
			bullet._y = _y;
			// Bullets spread evenly across the range around rowAngle. With 12 bullets over 45
			// degrees, they run from -22.5 to +22.5 in steps of about 4.09. A single bullet gets
			// no spread, which avoids dividing by zero.
			float spread = bulletsAmount > 1 ? shootingAngleRange * (i / (bulletsAmount - 1f) - 0.5f) : 0;
			bullet.direction = rowAngle + spread;
			bullet.setVelocity(bullet.speed, bullet.direction);
			bullet.angle = bullet.direction;
		}
	}

	public override void draw()
	{
		base.draw();
		propellers._x = _x;
		propellers._y = _y;
		propellers.angle = angle;
		// Matching alpha makes the propellers fade together with the body.
		propellers.alpha = alpha;
		propellers.draw();
	}

	public override void destroy()
	{
		if (propellers != null)
		{
			propellers.destroy();
		}
		propellers = null;
		base.destroy();
	}

	protected override void explodeIntoParts()
	{
	}
}
