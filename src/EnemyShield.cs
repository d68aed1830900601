/*
 * Each update first drops a guarded vehicle that no longer exists. If the drone is then unguarded,
 * it picks the nearest vehicle canBeProtected accepts, gives it a shield and sets its
 * immortalToBullets. The drone steers toward a point circling that vehicle, or toward the player
 * when no vehicle qualifies. releaseProtectedEnemy clears both flags and kill calls it, so the
 * immunity lasts only while the drone lives.
 */
using UnityEngine;

/// <summary>
/// Shield drone. It picks the nearest unshielded vehicle, circles it and keeps a shield on it, so
/// bullets cannot hurt that vehicle while the drone lives. With nothing to guard it drifts toward
/// the player.
/// </summary>
public class EnemyShield : Enemy
{
	public static FlxTypedGroupEnemyShield group;

	protected Enemy protectedEnemy;
	/// <summary>
	/// Degrees around the guarded vehicle; it grows by 90 per second, so one lap takes 4 seconds.
	/// </summary>
	protected float orbitAngle;

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteEnemyBoss1PartShield);

		enemySpawnMarkerTimerMulti = 1;
		isFlying = true;
		killPoints = 1;
		setStartHealth(3);
		deathName = "SHIELD DRONE";
		difficulty = 0.5f;
		damage = SMALL_DAMAGE_30;
		partsScale = 1;

		game.enemiesDrawGroupFlyingUnits.add(this);
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupEnemyShield>();
		group.Construct();
	}

	public override void reset()
	{
		base.reset();
		protectedEnemy = null;
		orbitAngle = UMath.random() * 360;
	}

	protected bool canBeProtected(Enemy e)
	{
		// Rejecting immortalToBullets also skips vehicles that another drone has already made
		// immune.
		return e != null && e != this && e.exists && e.spawned && !e.isSoldier && !e.isBoss && !e.isBulletEnemy
			&& e.shield == null && !e.immortalToBullets && !(e is EnemyShield);
	}

	protected void findEnemyToProtect()
	{
		// The strict less-than keeps the earlier member when two are equally near.
		float best = 100000;
		for (int i = 0; i < enemies.members.Count; i++)
		{
			Enemy e = enemies.members[i];
			if (canBeProtected(e) && distanceTo(e._x, e._y) < best)
			{
				best = distanceTo(e._x, e._y);
				protectedEnemy = e;
			}
		}
		if (protectedEnemy != null)
		{
			protectedEnemy.addShield();
			protectedEnemy.immortalToBullets = true;
		}
	}

	protected void releaseProtectedEnemy()
	{
		if (protectedEnemy != null)
		{
			protectedEnemy.shield = null;
			protectedEnemy.immortalToBullets = false;
		}
		protectedEnemy = null;
	}

	public override void update()
	{
		base.update();
		if (!spawned)
		{
			return;
		}

		if (protectedEnemy != null && !protectedEnemy.exists)
		{
			releaseProtectedEnemy();
		}
		if (protectedEnemy == null)
		{
			findEnemyToProtect();
		}

		if (protectedEnemy != null)
		{
			orbitAngle += 90 * timeElapsed;
			float tx = protectedEnemy._x + lengthdir_x(40, orbitAngle);
			float ty = protectedEnemy._y + lengthdir_y(40, orbitAngle);
			motion_add(600 * timeElapsed, angleTowards(tx, ty));
			// The speed cap shrinks near the orbit point: at 10 units away the cap is 40, and at
			// 40 or more it is 160.
			limitVelocity(UMath.min(160, 4 * distanceTo(tx, ty)));
		}
		else
		{
			motion_add(200 * timeElapsed, angleTowardsPlayer());
			limitVelocity(80);
		}
		angle = getDirection();
	}

	public override void kill()
	{
		// Releasing first makes the vehicle lose its immunity when the drone dies.
		releaseProtectedEnemy();
		base.kill();
	}

	protected override void explodeIntoParts()
	{
	}
}
