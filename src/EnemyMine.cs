using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Floating mine that drifts slowly toward the player. Within 70 units it arms, blinks fast for
/// 0.7 s and blows up; a mine that is shot blows up at once. The blast hurts the player and every
/// enemy in it.
/// </summary>
public class EnemyMine : Enemy
{
	protected bool armed;
	protected float fuseTimer;

	public void Construct()
	{
		base.Construct();

		loadGraphic(Data.instance.SpriteEnemyMine, true);
		animation.add("normal", new List<int>{0, 1}, 2, true);
		animation.add("armed", new List<int>{0, 1}, 16, true);
		animation.play("normal");

		enemySpawnMarkerTimerMulti = 1;
		isFlying = false;
		explosionSize = 3;
		killPoints = 0.5f;
		setStartHealth(1.5f);
		deathName = "MINE";
		difficulty = 0.5f;
		damage = SMALL_DAMAGE_30;
		partsScale = 1;
		ammoSpawnNumber = 1;

		game.enemiesDrawGroupGroundUnits.add(this);
	}

	public override void reset()
	{
		base.reset();
		armed = false;
		animation.play("normal");
	}

	protected override void setStartMovement(float speed)
	{
		base.setStartMovement(30);
	}

	public override void update()
	{
		base.update();
		if (!spawned)
		{
			return;
		}

		angle += 40 * timeElapsed;
		if (!armed)
		{
			motion_add(40 * timeElapsed, angleTowardsPlayer());
			limitVelocity(40);
			if (distanceTo(player._x, player._y) < 70)
			{
				armed = true;
				fuseTimer = 0.7f;
				animation.play("armed");
			}
		}
		else
		{
			velocity.x = velocity.y = 0;
			fuseTimer -= timeElapsed;
			if (fuseTimer < 0)
			{
				kill();
			}
		}
	}

	public override void kill()
	{
		if (exists)
		{
			NukeExplosion nuke = game.nukeExplosions.recycleFromThis(0);
			if (!nuke._constructed)
			{
				nuke.Construct();
			}
			nuke.reset();
			nuke._x = _x;
			nuke._y = _y;
			nuke.enemyDamage = 100;
			nuke.spawnExplosionEffects = false;
			nuke.setExplosionSizeAndSpeed(0.45f, 4, 2);
		}
		base.kill();
	}

	protected override void explodeIntoParts()
	{
	}
}
