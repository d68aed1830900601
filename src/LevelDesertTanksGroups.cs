/*
 * Runs a kill-all level (goal 26) that spawns enemies from its sets in groups through the
 * spawnEnemyFinal override and adds timed clusters of camera enemies from update.
 * tankNumberCounter sets the group size and grows by one per group. cameraCounter sets the size of
 * every fourth, larger camera burst and grows by one per burst. From survival level 3,
 * calculateDifficulty resets both counters from the level. The onGoalCompleted override is empty,
 * so the base handling never runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelDesertTanksGroups : Level
{
	private int tankNumberCounter;

	private int cameraCounter;

	private float spawnCamerasTimer;

	private int spawnPeakCamerasCounter = 4;

	public override void Construct()
	{
		// Set both before and after base.Construct, so it reads 2 during base setup and
		// afterwards.
		Level.index = 2;
		base.Construct();
		Level.nextLevelClass = typeof(LevelDesertPlanesTanksSoldiers);
		Level.index = 2;
		Level.indexName = 22;
		this.addBackground(Data.instance.SpriteLevelBackgroundNew5, null, 1f, 1f, false);
		this.setWeather();
		this.addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		this.addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		this.addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		this.addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		this.addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		List<object> list = new List<object>();
		list.Add(typeof(TankEdgeSpreadShoot));
		list.Add(typeof(BasicTank));
		this.addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(TankEdgeSpreadShoot));
		list.Add(typeof(TankEdgeSpreadShoot));
		this.addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(BasicTank));
		list.Add(typeof(BasicTank));
		list.Add(typeof(TankEdgeSpreadShoot));
		this.addEnemySet(list);
		this.setGoal(Level.GOAL_KILL_ALL, 26f, true, string.Empty);
		this.startLevel();
	}

	protected override void setStartDifficulty()
	{
		this.forcingEnemySpawnWithoutEntryTimerAllowed = false;
		this.setNormalDifficulty();
		this.setStartLevelSpawningSpeed(1.1f);
		// setNormalDifficulty runs first, so the 0.8 factor applies to the speedMulti it leaves.
		this.setStartMovementSpeed(base.speedMulti * 0.8f);
	}

	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		if (base.survivalLevel >= 3)
		{
			// These overwrite the counts built up during play; level 5 gives cameraCounter
			// round(1.3) = 1 and tankNumberCounter 20.
			this.cameraCounter = UMath.round((float)(base.survivalLevel - 3) * 0.65f);
			this.tankNumberCounter = (base.survivalLevel - 3) * 10;
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		// Always passes true, whatever argument was given.
		base.startNextWaveInInfiniteLevels(true);
		if (base.survivalLevel == 1)
		{
			this.setGoal(Level.GOAL_KILL_WITH_PROPELLERS, 20f, true, string.Empty);
		}
	}

	public override void update()
	{
		base.update();
		if (!base.isSpawningEnabled)
		{
			return;
		}
		// The countdown runs at 0.7 of timeElapsed.
		this.spawnCamerasTimer -= 0.7f * base.timeElapsed;
		if (this.spawnCamerasTimer < 0f)
		{
			// The reload shrinks from 6 × 0.9 = 5.4 at zero progress to 6 × 0.45 = 2.7 at progress
			// 0.9 or more. At the 0.7 rate, 5.4 lasts about 7.7 units of timeElapsed.
			this.spawnCamerasTimer = 6f * this.scaleclamp(this.getGoalProgress(), 0f, 0.9f, 0.9f, 0.45f);
			// Starting at 4, this reaches 0 on every fourth expiry, which triggers a peak burst
			// and resets the counter.
			this.spawnPeakCamerasCounter--;
			int cameraCount = 3;
			bool isPeakBurst = false;
			float spawnRadius = FlxG.height * 0.64f;
			if (this.spawnPeakCamerasCounter == 0)
			{
				this.spawnPeakCamerasCounter = 4;
				this.spawnCamerasTimer = 8f;
				// A peak burst has 8 + 2 × cameraCounter cameras (10 when cameraCounter is 1),
				// placed at radius FlxG.center with health 2. Each peak grows the next one by 2.
				cameraCount = 8 + this.cameraCounter * 2;
				this.cameraCounter++;
				spawnRadius = FlxG.center;
				isPeakBurst = true;
			}
			float clusterAngle = UMath.random() * 360f;
			for (int i = 0; i < cameraCount; i++)
			{
				BasicCameraEnemy basicCameraEnemy = Level._level.spawnEnemy(typeof(BasicCameraEnemy), true) as BasicCameraEnemy;
				// Cameras form a cluster ±30 around one random angle at radius spawnRadius from the
				// player.
				basicCameraEnemy._x = this.player._x + lengthdir_x(spawnRadius, clusterAngle) + this.randomRange(30f, -30f);
				basicCameraEnemy._y = this.player._y + lengthdir_y(spawnRadius, clusterAngle) + this.randomRange(30f, -30f);
				basicCameraEnemy.faceTowardsPlayer();
				basicCameraEnemy.avoidMulti = 0f;
				basicCameraEnemy.avoidDistMulti = 0f;
				if (isPeakBurst)
				{
					basicCameraEnemy.setStartHealth(2f);
				}
				else
				{
					basicCameraEnemy.setStartHealth(4f);
				}
			}
		}
	}

	protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
	}

	public override void onGoalCompleted()
	{
	}

	/// <summary>
	/// Spawns one group per call. tankNumberCounter picks a base size and health factor from the
	/// table; then the size gains 2 and the factor is scaled by 0.75. Counter 0 gives 4 enemies at
	/// 0.5625; counter 20 gives 12 at 0.225; counter 45 gives 13 + floor(8 / 4) + 2 = 17.
	/// </summary>
	protected override void spawnEnemyFinal(Type enemyType2)
	{
		float groupAngle = UMath.random() * 360f;
		Enemy previousEnemy = null;
		int groupSize = 1;
		float healthFactor = 1f;
		if (this.tankNumberCounter < 2)
		{
			groupSize = 2;
			healthFactor = 0.75f;
		}
		else if (this.tankNumberCounter < 4)
		{
			groupSize = 3;
			healthFactor = 0.5f;
		}
		else if (this.tankNumberCounter < 6)
		{
			groupSize = 4;
			healthFactor = 0.4f;
		}
		else if (this.tankNumberCounter < 9)
		{
			groupSize = 6;
			healthFactor = 0.3f;
		}
		else if (this.tankNumberCounter < 12)
		{
			groupSize = 7;
			healthFactor = 0.3f;
		}
		else if (this.tankNumberCounter < 15)
		{
			groupSize = 8;
			healthFactor = 0.3f;
		}
		else if (this.tankNumberCounter < 18)
		{
			groupSize = 9;
			healthFactor = 0.3f;
		}
		else if (this.tankNumberCounter < 22)
		{
			groupSize = 10;
			healthFactor = 0.3f;
		}
		else if (this.tankNumberCounter < 27)
		{
			groupSize = 11;
			healthFactor = 0.3f;
		}
		else if (this.tankNumberCounter < 32)
		{
			groupSize = 12;
			healthFactor = 0.3f;
		}
		else if (this.tankNumberCounter < 37)
		{
			groupSize = 13;
			healthFactor = 0.3f;
		}
		else
		{
			groupSize = 13 + UMath.floor((this.tankNumberCounter - 37) / 4);
			healthFactor = 0.3f;
		}
		groupSize += 2;
		healthFactor *= 0.75f;
		this.tankNumberCounter++;
		List<Point> list = null;
		// The whole group shares one group index.
		int groupEnemyIndex = Enemy.increaseAndGetGroupEnemyIndex();
		for (int i = 0; i < groupSize; i++)
		{
			Enemy enemy = this.spawnEnemy(enemyType2, true);
			float groupSpacing = 70f;
			float offsetAngle = enemy.angleTowards(FlxG.center, FlxG.center);
			enemy.x += lengthdir_x(groupSpacing, offsetAngle);
			enemy.y += lengthdir_y(groupSpacing, offsetAngle);
			// Cameras ignore the 70-unit push and are placed 0.64 × FlxG.height from the player.
			// They use groupAngle, which is shared by the whole group, with ±30 jitter.
			bool isCamera = enemy is BasicCameraEnemy;
			if (isCamera)
			{
				float cameraDistance = FlxG.height * 0.64f;
				offsetAngle = groupAngle;
				BasicCameraEnemy basicCameraEnemy = enemy as BasicCameraEnemy;
				basicCameraEnemy._x = this.player._x + lengthdir_x(cameraDistance, offsetAngle) + this.randomRange(30f, -30f);
				basicCameraEnemy._y = this.player._y + lengthdir_y(cameraDistance, offsetAngle) + this.randomRange(30f, -30f);
				basicCameraEnemy.faceTowardsPlayer();
				basicCameraEnemy.avoidMulti = 0f;
				basicCameraEnemy.avoidDistMulti = 0f;
			}
			// Health is 1.5 × startHealth × factor × a level scale that goes from 1 at survival
			// level 4 or below to 1.3 at level 8 or above. Counter 0 at level 0 gives 0.84375 ×
			// startHealth. Cameras are then fixed at 2.
			enemy.health = 1.5f * enemy.startHealth * healthFactor * this.scaleclamp(base.survivalLevel, 4f, 8f, 1f, 1.3f);
			if (isCamera)
			{
				enemy.health = enemy.startHealth = 2f;
			}
			enemy.enemyGroupIndex = groupEnemyIndex;
			SpawnPoint spawnPoint = enemy.spawnPoint;
			spawnPoint.zoneWidthAdd = spawnPoint.zoneHeightAdd = 100f;
			if (enemy != null)
			{
				// Every group member counts toward the current wave, so the wave can end and
				// switch partway through a group.
				base.waveFinished = this.wave.signalEnemySpawn(enemy);
				if (base.waveFinished)
				{
					this.selectNextWave();
				}
			}
			enemy.ammoSpawnNumber = 2;
			if (list == null)
			{
				// Non-camera members after the first land within ±63 (0.9 × 70) of the previous
				// one on each axis and copy its heading and speed.
				if (previousEnemy != null && !(enemy is BasicCameraEnemy))
				{
					enemy._x = previousEnemy._x + this.randomRange(groupSpacing * 0.9f, (0f - groupSpacing) * 0.9f);
					enemy._y = previousEnemy._y + this.randomRange(groupSpacing * 0.9f, (0f - groupSpacing) * 0.9f);
					float previousAngle = previousEnemy.angle;
					enemy.direction = previousAngle;
					enemy.angle = previousAngle;
					enemy.setVelocity(previousEnemy.speed, enemy.direction);
				}
			}
			else
			{
				enemy._x = list[i].x;
				enemy._y = list[i].y;
				float angleToCenter = enemy.angleTowards(FlxG.center, FlxG.center);
				enemy.direction = angleToCenter;
				enemy.angle = angleToCenter;
				enemy.setVelocity(enemy.speed, enemy.direction);
			}
			previousEnemy = enemy;
		}
	}
}
