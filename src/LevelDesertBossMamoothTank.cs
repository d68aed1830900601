/*
 * Runs a boss level built around a BossTank. Construct adds the waves, one infinite Soldier
 * factory and the plane/tank enemy sets, sets the kill-boss goal and starts the level, but it does
 * not spawn the boss. The first update spawns it through spawnBossFirstTime. After that, update
 * calls spawnBoss to replace the boss whenever the current one stops existing.
 * startNextWaveInInfiniteLevels also calls spawnBoss for each new survival level and changes the
 * variant, health and speed tuning per level.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDesertBossMamoothTank : Level
{
	private EnemyFactory eneFactory;

	private bool bossSpawnedFirstTime;

	public override void Construct()
	{
		this.isBossLevel = true;
		this.bossIndex = 0;
		Level.index = 0;
		base.Construct();
		this.addBackground(Data.instance.SpriteLevelBackgroundNew1, null, 1f, 1f, false);
		this.setWeather();
		this.addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		this.addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		this.addPeakWave(3, 1, 4f, 0.5f, true);
		this.addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		this.addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		this.addPeakWave(3, 1, 5f, 0.5f, false);
		this.addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		this.eneFactory = FlxNew.Create<EnemyFactory>(false);
		this.eneFactory.Construct(typeof(Soldier), 24, 0.02f, true, false, 50f, null, -1000f, null);
		this.eneFactory.setupInfiniteSpawn(6f, true);
		base.enemyFactories.Add(this.eneFactory);
		// Each set is built in a new list instead of clearing this one, so lists already passed to
		// addEnemySet are never changed afterwards.
		List<object> list = new List<object>();
		list.Add(typeof(AirPlaneAvoidsWhenNear));
		list.Add(typeof(AirPlaneAvoidsWhenNear));
		this.addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(AirPlaneAvoidsWhenNear));
		list.Add(typeof(AirPlane));
		this.addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(BasicTank));
		list.Add(typeof(BasicTank));
		list.Add(typeof(BasicTank));
		this.addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(BasicTank));
		list.Add(typeof(BasicTank));
		list.Add(typeof(BasicTank));
		this.addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(AirPlaneAvoidsWhenNear));
		list.Add(typeof(BasicTank));
		this.addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(BasicTank));
		list.Add(typeof(BasicTank));
		list.Add(typeof(AirPlane));
		list.Add(typeof(AirPlaneAvoidsWhenNear));
		this.addEnemySet(list);
		this.levelSpawnSpeedMulti = 0.3f;
		this.normalDifficultyGoal = 20f;
		this.addSpawnMultiPerWave = 0.2f;
		this.addSpeedMultiPerWave = 0.1f;
		this.setGoal(Level.GOAL_KILL_BOSS, 1f, true, string.Empty);
		this.startLevel();
	}

	/// <summary>
	/// Called from the first update only. The flag is set first so that later updates skip it. The
	/// boss gets difficulty 0 and 150 health; hard mode raises this to 200 and also sets speedMulti
	/// 1 and globalSpawnSpeedMulti 1.4.
	/// </summary>
	private void spawnBossFirstTime()
	{
		this.bossSpawnedFirstTime = true;
		this.boss = this.spawnEnemy(typeof(BossTank), false);
		(this.boss as BossTank).difficulty = 0f;
		(this.boss as BossTank).setStartHealth(150f);
		if (Level.isHardMode)
		{
			this.speedMulti = 1f;
			this.globalSpawnSpeedMulti = 1.4f;
			(this.boss as BossTank).setStartHealth(200f);
		}
	}

	/// <summary>
	/// The base advance runs before the boss is swapped. At survival level 1, speedMulti drops by
	/// addSpeedMultiPerWave (0.1 from Construct), spawning slows to 0.1 and the kill-boss goal is
	/// set again. Each call at level 2 or above adds 0.2 to shootSpeedMulti.
	/// </summary>
	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		this.spawnBoss();
		if (this.survivalLevel == 1)
		{
			this.levelSpawnSpeedMulti = 0.1f;
			this.speedMulti -= this.addSpeedMultiPerWave;
			this.setGoal(Level.GOAL_KILL_BOSS, 1f, true, string.Empty);
		}
		else if (this.survivalLevel > 1)
		{
			this.shootSpeedMulti += 0.2f;
		}
	}

	/// <summary>
	/// Replaces the boss with BossTankArmored at survival level 1 and with BossTank otherwise, then
	/// handles either one as a BossTank. Level 0 multiplies startHealth by 4, so 150 becomes 600,
	/// or 200 becomes 800 in hard mode. Level 1 gives 50 health and immunity to bullets, and other
	/// levels clear that immunity.
	/// </summary>
	private void spawnBoss()
	{
		// The old boss is flagged as gone before the reference is dropped, so this.boss must be
		// non-null on entry.
		this.boss.exists = false;
		this.boss = null;
		if (this.survivalLevel != 1)
		{
			this.boss = this.spawnEnemy(typeof(BossTank), false);
		}
		else
		{
			this.boss = this.spawnEnemy(typeof(BossTankArmored), false);
		}
		(this.boss as BossTank).difficulty = 0f;
		(this.boss as BossTank).setStartHealth(150f);
		if (Level.isHardMode)
		{
			(this.boss as BossTank).setStartHealth(200f);
		}
		if (this.survivalLevel == 0)
		{
			(this.boss as BossTank).setStartHealth((this.boss as BossTank).startHealth * 4f);
		}
		else if (this.survivalLevel == 1)
		{
			(this.boss as BossTank).immortalToBullets = true;
			(this.boss as BossTank).setStartHealth(50f);
		}
		else
		{
			(this.boss as BossTank).immortalToBullets = false;
		}
		// Each replacement starts horizontally at FlxG.center and vertically at -100.
		this.boss._x = FlxG.center;
		this.boss.y = -100f;
	}

	public override void update()
	{
		base.update();
		if (!this.bossSpawnedFirstTime)
		{
			this.spawnBossFirstTime();
		}
		// A boss that stops existing for any reason is replaced in the same update.
		if (this.boss != null && !this.boss.exists)
		{
			this.spawnBoss();
		}
	}

	/// <summary>
	/// Forwards the wave parameters unchanged.
	/// </summary>
	protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
	}

	public override void enemyKilledSignal(Enemy enemy)
	{
		base.enemyKilledSignal(enemy);
	}
}
