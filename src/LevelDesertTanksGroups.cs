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
		Level.index = 2;
		base.Construct();
		// Level.index is set again after base.Construct, so the base setup cannot change it.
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
		this.setStartMovementSpeed(base.speedMulti * 0.8f);
	}

	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		if (base.survivalLevel >= 3)
		{
			// From level 3, peak swarms grow. For example, level 7 gives cameraCounter round(2.6)
			// = 3, so 14 cameras at the next peak, and tankNumberCounter 40.
			this.cameraCounter = UMath.round((float)(base.survivalLevel - 3) * 0.65f);
			this.tankNumberCounter = (base.survivalLevel - 3) * 10;
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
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
		// The timer runs at 0.7 times real time.
		this.spawnCamerasTimer -= 0.7f * base.timeElapsed;
		if (this.spawnCamerasTimer < 0f)
		{
			// The interval shrinks from 5.4 to 2.7 as goal progress goes from 0 to 0.9.
			this.spawnCamerasTimer = 6f * this.scaleclamp(this.getGoalProgress(), 0f, 0.9f, 0.9f, 0.45f);
			this.spawnPeakCamerasCounter--;
			int num = 3;
			bool flag = false;
			float num2 = (float)FlxG.height * 0.64f;
			// Every 4th burst is a peak: 8 + 2×cameraCounter weaker cameras in a ring, then an
			// 8-second pause.
			if (this.spawnPeakCamerasCounter == 0)
			{
				this.spawnPeakCamerasCounter = 4;
				this.spawnCamerasTimer = 8f;
				num = 8 + this.cameraCounter * 2;
				this.cameraCounter++;
				num2 = FlxG.center;
				flag = true;
			}
			float num3 = UMath.random() * 360f;
			for (int i = 0; i < num; i++)
			{
				BasicCameraEnemy basicCameraEnemy = Level._level.spawnEnemy(typeof(BasicCameraEnemy), true) as BasicCameraEnemy;
				// Cameras form a cluster ±30 around one random angle at radius num2 from the
				// player.
				basicCameraEnemy._x = this.player._x + lengthdir_x(num2, num3) + this.randomRange(30f, -30f);
				basicCameraEnemy._y = this.player._y + lengthdir_y(num2, num3) + this.randomRange(30f, -30f);
				basicCameraEnemy.faceTowardsPlayer();
				basicCameraEnemy.avoidMulti = 0f;
				basicCameraEnemy.avoidDistMulti = 0f;
				if (flag)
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

	/// <summary>
	/// Left empty so the base goal completion handling does not run in this stage.
	/// </summary>
	public override void onGoalCompleted()
	{
	}

	/// <summary>
	/// Each spawn request becomes a group. Group size grows and health per tank drops as
	/// tankNumberCounter rises. For example, a counter of 0 gives 4 tanks at 0.5625 health scale.
	/// </summary>
	protected override void spawnEnemyFinal(Type enemyType2)
	{
		float num = UMath.random() * 360f;
		Enemy enemy = null;
		int num2 = 1;
		float num3 = 1f;
		if (this.tankNumberCounter < 2)
		{
			num2 = 2;
			num3 = 0.75f;
		}
		else if (this.tankNumberCounter < 4)
		{
			num2 = 3;
			num3 = 0.5f;
		}
		else if (this.tankNumberCounter < 6)
		{
			num2 = 4;
			num3 = 0.4f;
		}
		else if (this.tankNumberCounter < 9)
		{
			num2 = 6;
			num3 = 0.3f;
		}
		else if (this.tankNumberCounter < 12)
		{
			num2 = 7;
			num3 = 0.3f;
		}
		else if (this.tankNumberCounter < 15)
		{
			num2 = 8;
			num3 = 0.3f;
		}
		else if (this.tankNumberCounter < 18)
		{
			num2 = 9;
			num3 = 0.3f;
		}
		else if (this.tankNumberCounter < 22)
		{
			num2 = 10;
			num3 = 0.3f;
		}
		else if (this.tankNumberCounter < 27)
		{
			num2 = 11;
			num3 = 0.3f;
		}
		else if (this.tankNumberCounter < 32)
		{
			num2 = 12;
			num3 = 0.3f;
		}
		else if (this.tankNumberCounter < 37)
		{
			num2 = 13;
			num3 = 0.3f;
		}
		else
		{
			// Beyond 37, one more tank is added per 4 counts.
			num2 = 13 + UMath.floor((this.tankNumberCounter - 37) / 4);
			num3 = 0.3f;
		}
		num2 += 2;
		num3 *= 0.75f;
		this.tankNumberCounter++;
		List<Point> list = null;
		int num4 = Enemy.increaseAndGetGroupEnemyIndex();
		for (int i = 0; i < num2; i++)
		{
			Enemy enemy2 = this.spawnEnemy(enemyType2, true);
			float num5 = 70f;
			float num6 = enemy2.angleTowards(FlxG.center, FlxG.center);
			enemy2.x += lengthdir_x(num5, num6);
			enemy2.y += lengthdir_y(num5, num6);
			bool num7 = enemy2 is BasicCameraEnemy;
			if (num7)
			{
				float num8 = (float)FlxG.height * 0.64f;
				// Cameras use the random group angle instead of the angle toward the center, and
				// always get health 2.
				num6 = num;
				BasicCameraEnemy basicCameraEnemy = enemy2 as BasicCameraEnemy;
				basicCameraEnemy._x = this.player._x + lengthdir_x(num8, num6) + this.randomRange(30f, -30f);
				basicCameraEnemy._y = this.player._y + lengthdir_y(num8, num6) + this.randomRange(30f, -30f);
				basicCameraEnemy.faceTowardsPlayer();
				basicCameraEnemy.avoidMulti = 0f;
				basicCameraEnemy.avoidDistMulti = 0f;
			}
			// Health is scaled by 1.5, the group factor, and a survival factor that rises from 1
			// at level 4 to 1.3 at level 8.
			enemy2.health = 1.5f * enemy2.startHealth * num3 * this.scaleclamp(base.survivalLevel, 4f, 8f, 1f, 1.3f);
			if (num7)
			{
				float num10 = (enemy2.startHealth = 2f);
				enemy2.health = num10;
			}
			enemy2.enemyGroupIndex = num4;
			SpawnPoint spawnPoint = enemy2.spawnPoint;
			float num11 = (spawnPoint.zoneHeightAdd = 100f);
			spawnPoint.zoneWidthAdd = num11;
			if (enemy2 != null)
			{
				base.waveFinished = this.wave.signalEnemySpawn(enemy2);
				if (base.waveFinished)
				{
					this.selectNextWave();
				}
			}
			enemy2.ammoSpawnNumber = 2;
			// list is always null here, so followers always trail the previous tank within ±63.
			if (list == null)
			{
				if (enemy != null && !(enemy2 is BasicCameraEnemy))
				{
					enemy2._x = enemy._x + this.randomRange(num5 * 0.9f, (0f - num5) * 0.9f);
					enemy2._y = enemy._y + this.randomRange(num5 * 0.9f, (0f - num5) * 0.9f);
					float num12 = enemy.angle;
					enemy2.direction = num12;
					enemy2.angle = num12;
					enemy2.setVelocity(enemy.speed, enemy2.direction);
				}
			}
			else
			{
				enemy2._x = list[i].x;
				enemy2._y = list[i].y;
				float num13 = enemy2.angleTowards(FlxG.center, FlxG.center);
				enemy2.direction = num13;
				enemy2.angle = num13;
				enemy2.setVelocity(enemy2.speed, enemy2.direction);
			}
			enemy = enemy2;
		}
	}
}
