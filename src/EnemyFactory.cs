/*
 * Spawns a run of enemies of one Type through level.spawnEnemy, one every spawnDelay seconds.
 * Construct must run first because it creates enemiesGroup and stores the type. Each update adds
 * any new enemy to that group, scales its health by healthMulti, and can reposition it and set its
 * velocity. After numberOfEnemiesToSpawn enemies the factory stops existing, or, once
 * setupInfiniteSpawn has been called, pauses and starts another wave.
 */
using System;
using UnityEngine;

public class EnemyFactory : FlxBasic
{
	public float healthMulti = 1f;

	public float infiniteFactoryDelay = 1, startInfiniteFactoryDelay = 1;
	public int numberOfEnemiesToSpawn = 2, startNumberOfEnemiesToSpawn = 2;


	public bool pauseSpawning, infinite;

	public Point spawnSpot;

	public float delayTimer;
	protected int enemiesSpawnedCounter;

	public Type enemyType;
	public bool spawnFromSameSpot = true;
	public float spawnDelay, spawnRadius;

	public bool stopNormalSpawn;

	protected bool haveDirection;
	protected float direction;

	public FlxGroup enemiesGroup;
	public int maxLimit = 100000;

	Action<Enemy> calculatePositionWhenSpawning;

	public EnemyFactory Construct(Type enemyType, int numberOfEnemiesToSpawn = 2, float spawnDelay = 0.3f, 
	                              bool spawnFromSameSpot = true, bool stopNormalSpawn = true, float spawnRadius = 20, 
	                              Point spawnSpot = null, float direction = -1000, Action<Enemy> calculatePositionWhenSpawning = null)
	{
		Construct();

		enemiesGroup = FlxNew.Create<FlxGroup>(false);
		enemiesGroup.Construct(0);

		this.enemyType = enemyType;
		this.calculatePositionWhenSpawning = calculatePositionWhenSpawning;

		this.startNumberOfEnemiesToSpawn = this.numberOfEnemiesToSpawn = numberOfEnemiesToSpawn;
		this.spawnDelay = spawnDelay;
		this.stopNormalSpawn = stopNormalSpawn;
		this.spawnFromSameSpot = spawnFromSameSpot;
		this.spawnRadius = spawnRadius;

		this.spawnSpot = spawnSpot;

		this.direction = direction;
		// -1000 means no direction; any other value makes update launch each enemy at this angle.
		if (this.direction != -1000)
		{
			haveDirection = true;
		}

		return this;
	}

	public void setupInfiniteSpawn(float delayBetweenEachSpawnWave = 4, bool isInfinite = true)
	{
		this.infinite = isInfinite;
		this.startInfiniteFactoryDelay = this.infiniteFactoryDelay = delayBetweenEachSpawnWave;
	}

	public override void reset()
	{
		spawnSpot = null;
	}

	protected virtual void setEnemyAtSameSpot(Enemy enemy)
	{
		if (spawnSpot == null)
			spawnSpot = new Point(enemy._x, enemy._y);
		
		// The enemy lands on a circle of radius spawnRadius around spawnSpot at a random angle. If
		// spawnSpot is null, this enemy's current position becomes the centre for the rest of the
		// wave.
		float dir = UMath.random()*360;
		
		enemy._x = spawnSpot.x + lengthdir_x(spawnRadius, dir);
		enemy._y = spawnSpot.y + lengthdir_y(spawnRadius, dir);
	}

	public override void update()
	{
		base.update();

		if (pauseSpawning)
			return;

		delayTimer += timeElapsed;
		if (delayTimer > spawnDelay)
		{
			// Subtracting keeps the leftover time, but only one enemy spawns per update even after
			// a long frame.
			delayTimer -= spawnDelay;
			{
				Enemy enemy = level.spawnEnemy(enemyType);
				enemy.health = enemy.startHealth * healthMulti;
				enemiesGroup.add(enemy);
				if (calculatePositionWhenSpawning != null)
					calculatePositionWhenSpawning(enemy);
				if (spawnFromSameSpot)
					setEnemyAtSameSpot(enemy);
				if (haveDirection)
					enemy.setVelocity(enemy.speed, direction);




			}
			enemiesSpawnedCounter++;
			if (enemiesSpawnedCounter >= numberOfEnemiesToSpawn)
			{
				if (!infinite)
				{
					exists = false;
				}
				else
				{
					spawnSpot = null;
					enemiesSpawnedCounter = 0;
					// The negative timer adds the pause before spawnDelay: spawnDelay 0.3 and
					// infiniteFactoryDelay 4 put the next wave's first enemy about 4.3 seconds
					// later.
					delayTimer = -infiniteFactoryDelay;
				}

			}
			






		}
	}
}
