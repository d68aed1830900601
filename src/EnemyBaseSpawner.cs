/*
 * Runs an enemy that flies in from one of four screen edges, stops at that edge and then drops a
 * Soldier at its own position once per interval. Hits make it reverse its thrust for a while.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyBaseSpawner : Enemy
{
	public EnemyBaseSpawner() {}
	
	public new void Construct()
	{
		base.Construct();
		
		enemySpawnMarkerTimerMulti = 1.0f;
		killPoints = 1;
		// Starts with 20000000 health.
		setStartHealth(20000000);
		deathName = "PASSER";
		difficulty = 0.25f;
		damage = MEDIUM_DAMAGE_40;
		partsScale = 1.2f;
		spawnDist = 0.8f;
	}

	protected float spawnTimer= 0;
	protected float wasHit = 0;
	protected float spawnEnemyEachXSeconds = 1.0f;
	protected bool canSpawn = false;
	protected bool movesAwayOnHit = true;
	
	public override void onHit(FlxSprite _object)
	{
		// Objects tagged propeller skip the base hit handling and only deal their damage through
		// `hurt`.
		if (_object.tag != Tags.PROPELER)
		{
			base.onHit(_object);
		}
		else
		{
			hurt(_object.damage);
		}
		
		// `move` reverses thrust while this stays positive, for 4 seconds after a hit.
		if (movesAwayOnHit)
			wasHit = 4;
	}
	
	public override void kill()
	{
		base.kill();
	}
	
	public override void reset()
	{
		base.reset();
	}
	
	public override void destroy()
	{
		base.destroy();
	}
	
	public override void update()
	{
		base.update();
		
		move();
		
		if (canSpawn)
		{
			spawnTimer += timeElapsed;
			if (spawnTimer > spawnEnemyEachXSeconds)
			{
				// Resets to zero instead of subtracting, so time beyond the interval is dropped.
				spawnTimer = 0;
				spawnEnemy();
			}
		}
	}
	
	protected virtual void move()
	{
		float _fleePlus = 0;
		if (wasHit > 0 && movesAwayOnHit)
		{
			_fleePlus = 180;
		}
		wasHit -= timeElapsed;
		
		// Each side thrusts toward its edge line. Crossing it clamps the coordinate back to the
		// line and enables spawning.
		if (side == 0)
		{
			motion_add(200*timeElapsed, 0+_fleePlus);
			if (_x > 0)
			{
				_x = 0;
				canSpawn = true;
			}
			angle = 90;
			scaleX = 1;
			scaleY = 1;
		}
		else if (side == 1)
		{
			motion_add(200*timeElapsed, 180+_fleePlus);
			if (_x < FlxG.height)
			{
				_x = FlxG.height;
				canSpawn = true;
			}
			angle = 90;
			scaleX = -1;
			scaleY = 1;
		}
		else if (side == 2)
		{
			motion_add(200*timeElapsed, 90+_fleePlus);
			if (_y > 0)
			{
				_y = 0;
				canSpawn = true;
			}
			angle = 180;
			scaleX = 1;
			scaleY = -1;
		}
		else if (side == 3)
		{
			motion_add(200*timeElapsed, 270+_fleePlus);
			if (_y < FlxG.height)
			{
				_y = FlxG.height;
				canSpawn = true;
			}
			angle = 180;
			scaleX = 1;
			scaleY = 1;
		}
		
		limitVelocity(100);
	}
	
	protected virtual void spawnEnemy()
	{
		Soldier soldier = level.spawnEnemy(typeof(Soldier), true) as Soldier;
		// The new Soldier appears exactly where the spawner sits.
		soldier._x = _x;
		soldier._y = _y;
	}
	
	public override void draw()
	{
		base.draw();
	}
}
