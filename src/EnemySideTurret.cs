/*
 * On reset the turret faces inward from its side and waits 1.5 s before its first burst. Update
 * slides it in at 100 until it is EDGE_INSET past its edge, then stops it there. It then tracks
 * the player along the edge and counts shootTimer down. When that runs out it starts a three-shot
 * burst, and fireBullet takes each shot from the SoldierSideBullet pool.
 */
using UnityEngine;

/// <summary>
/// Gun turret that slides in from its spawn edge and stays on it, riding along the edge to line up
/// with the player and firing bursts of side bullets straight across the arena.
/// </summary>
public class EnemySideTurret : Enemy
{
	public static FlxTypedGroupEnemySideTurret group;

	protected FlxSprite damageOverlayCache;
	protected bool inPlace;
	protected float shootTimer;
	protected int burstLeft;
	protected float burstTimer;

	/// <summary>
	/// Stop depth: with gameSize.x at 400, a side 1 turret stops once _x is 384 or less.
	/// </summary>
	protected static float EDGE_INSET = 16;

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteEnemyTurretSide);
		loadShadowSprite(Data.instance.SpriteEnemyTurretSideShadow);
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyTurretSideDamaged);
		}
		damageOverlay = damageOverlayCache;

		enemySpawnMarkerTimerMulti = 1;
		isFlying = false;
		explosionSize = 5;
		killPoints = 1.5f;
		setStartHealth(8);
		deathName = "SIDE TURRET";
		difficulty = 1;
		damage = MEDIUM_DAMAGE_40;
		partsScale = 1;

		game.enemiesDrawGroupGroundUnits.add(this);
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupEnemySideTurret>();
		group.Construct();
	}

	/// <summary>
	/// The direction pointing from its edge into the arena.
	/// </summary>
	protected float inwardAngle()
	{
		if (side == 0) return 0;
		if (side == 1) return 180;
		if (side == 2) return 90;
		// Any side other than 0, 1 and 2 gets 270, as side 3 does.
		return 270;
	}

	public override void reset()
	{
		base.reset();
		inPlace = false;
		shootTimer = 1.5f;
		burstLeft = 0;
		angle = direction = inwardAngle();
	}

	protected override void setStartMovement(float speed)
	{
		velocity.x = velocity.y = 0;
	}

	public override void update()
	{
		base.update();
		if (!spawned)
		{
			return;
		}

		angle = inwardAngle();
		if (!inPlace)
		{
			setVelocity(100, angle);
			// Each side stops after crossing the inset measured from its own edge.
			if ((side == 0 && _x >= EDGE_INSET) || (side == 1 && _x <= gameSize.x - EDGE_INSET)
				|| (side == 2 && _y >= EDGE_INSET) || (side == 3 && _y <= gameSize.y - EDGE_INSET))
			{
				inPlace = true;
				velocity.x = velocity.y = 0;
			}
			return;
		}

		// Sides 0 and 1 enter along x, so they follow the player in y; sides 2 and 3 follow in x.
		if (side < 2)
		{
			_y = PH.towardValue(_y, player._y, 60 * timeElapsed);
		}
		else
		{
			_x = PH.towardValue(_x, player._x, 60 * timeElapsed);
		}

		// burstTimer starts at 0, so the first shot fires at once and the other two come 0.2 s
		// apart; shootTimer is paused meanwhile.
		if (burstLeft > 0)
		{
			burstTimer -= timeElapsed;
			if (burstTimer < 0)
			{
				burstTimer = 0.2f;
				burstLeft--;
				fireBullet();
			}
			return;
		}

		// With shootSpeedMulti at 2, the first 1.5 s wait lasts 0.75 s.
		shootTimer -= level.shootSpeedMulti * timeElapsed;
		if (shootTimer < 0)
		{
			shootTimer = 2 + UMath.random();
			burstLeft = 3;
			burstTimer = 0;
		}
	}

	protected void fireBullet()
	{
		SFX.BasicTankFiresBullet();
		SoldierSideBullet bullet = SoldierSideBullet.group.recycleFromThis(0);
		if (!bullet._constructed)
		{
			bullet.Construct();
		}
		bullet.reset();
		bullet._x = _x + lengthdir_x(12, angle);
		bullet._y = _y + lengthdir_y(12, angle);
		bullet.direction = angle;
		bullet.setVelocity(bullet.speed, bullet.direction);
	}

	protected override void explodeIntoParts()
	{
	}
}
