/*
 * Runs a kill-all level (goal 50) with three infinite Soldier factories, two on a 4-second delay
 * and one on a 10-second delay, plus plane/tank enemy sets. Every wave passes through the addWave
 * override, which raises both spawn speeds by 1.2. calculateDifficulty adds soldiers per factory
 * from survival level 3 and shortens the first two factory delays below that. At survival level 1
 * the goal becomes 16 propeller kills, with progress reset when the player stops shooting.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDesertSideMissionLotsOfSoldiers : Level
{
	private EnemyFactory eneFactory;

	private EnemyFactory eneFactory2;

	private EnemyFactory eneFactory3;

	public override void Construct()
	{
		base.Construct();
		Level.index = 0;
		base.dontAutoSetGoalText = true;
		this.addBackground(Data.instance.SpriteLevelBackgroundNew1, null, 1f, 1f, false);
		this.setWeather();
		this.addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		this.addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		this.addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		this.addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		this.addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		this.eneFactory = FlxNew.Create<EnemyFactory>(false);
		this.eneFactory.Construct(typeof(Soldier), 32, 0.01f, true, false, 20f, null, -1000f, null);
		this.eneFactory.setupInfiniteSpawn(4f, true);
		this.enemyFactories.Add(this.eneFactory);
		this.eneFactory2 = FlxNew.Create<EnemyFactory>(false);
		this.eneFactory2.Construct(typeof(Soldier), 32, 0.01f, true, false, 20f, null, -1000f, null);
		this.eneFactory2.setupInfiniteSpawn(4f, true);
		this.enemyFactories.Add(this.eneFactory2);
		this.eneFactory3 = FlxNew.Create<EnemyFactory>(false);
		this.eneFactory3.Construct(typeof(Soldier), 32, 0.01f, true, false, 20f, null, -1000f, null);
		this.eneFactory3.setupInfiniteSpawn(10f, true);
		this.enemyFactories.Add(this.eneFactory3);
		List<object> enemySet = new List<object>();
		enemySet.Add(typeof(AirPlane));
		enemySet.Add(typeof(AirPlane));
		this.addEnemySet(enemySet);
		enemySet = new List<object>();
		enemySet.Add(typeof(AirPlane));
		enemySet.Add(typeof(BasicTank));
		this.addEnemySet(enemySet);
		enemySet = new List<object>();
		enemySet.Add(typeof(BasicTank));
		enemySet.Add(typeof(BasicTank));
		enemySet.Add(typeof(AirPlane));
		this.addEnemySet(enemySet);
		enemySet = new List<object>();
		enemySet.Add(typeof(BasicTank));
		enemySet.Add(typeof(BasicTank));
		enemySet.Add(typeof(AirPlane));
		this.addEnemySet(enemySet);
		enemySet = new List<object>();
		enemySet.Add(typeof(AirPlane));
		enemySet.Add(typeof(BasicTank));
		this.addEnemySet(enemySet);
		enemySet = new List<object>();
		enemySet.Add(typeof(BasicTank));
		enemySet.Add(typeof(BasicTank));
		enemySet.Add(typeof(AirPlane));
		enemySet.Add(typeof(AirPlane));
		this.addEnemySet(enemySet);
		this.setGoal(Level.GOAL_KILL_ALL, 50f, true, string.Empty);
		this.startLevel();
	}

	/// <summary>
	/// Both speeds are scaled, including negative ones: addWave(3f, 3f, 1.5f, -1f) reaches the base
	/// as 1.8 and -1.2.
	/// </summary>
	protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		base.addWave(goalValue, maxEnemiesLimit, 1.2f * startSpawnSpeed, 1.2f * endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
	}

	/// <summary>
	/// Sets only the start shoot speed multiplier to 0.8; the base method is not called.
	/// </summary>
	protected override void setStartDifficulty()
	{
		this.setStartShootSpeedMulti(0.8f);
	}

	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		// Values are derived from start values, so repeated calls do not compound. From level 3
		// each factory gets 3 extra soldiers per level above 3; level 5 gives +6 each.
		int effectiveLevel = this.survivalLevel;
		if (Level._level.survivalLevel >= 3)
		{
			effectiveLevel -= 3;
		}
		if (Level._level.survivalLevel >= 3)
		{
			this.eneFactory.numberOfEnemiesToSpawn = this.eneFactory.startNumberOfEnemiesToSpawn + effectiveLevel * 3;
			this.eneFactory2.numberOfEnemiesToSpawn = this.eneFactory2.startNumberOfEnemiesToSpawn + effectiveLevel * 3;
			this.eneFactory3.numberOfEnemiesToSpawn = this.eneFactory3.startNumberOfEnemiesToSpawn + effectiveLevel * 3;
		}
		else
		{
			// Below level 3 the first two delays become start × 0.9^level, and the third factory's
			// delay is left alone. Level 2 gives 0.81 of the start delay and +0.12 shoot speed.
			this.eneFactory.infiniteFactoryDelay = this.eneFactory.startInfiniteFactoryDelay * UMath.pow(0.9f, (float)effectiveLevel);
			this.eneFactory2.infiniteFactoryDelay = this.eneFactory2.startInfiniteFactoryDelay * UMath.pow(0.9f, (float)effectiveLevel);
			this.shootSpeedMulti = this.startShootSpeedMulti + (float)effectiveLevel * 0.06f;
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		// Only level 1 resets progress when the player stops shooting, and it does not reset
		// progress on overdrive. Every other level turns the not-shooting reset off.
		if (this.survivalLevel == 1)
		{
			this.resetProgressWhenNotShooting = true;
			this.resetProgressWhenUseOverdrive = false;
			this.setGoal(Level.GOAL_KILL_WITH_PROPELLERS, 16f, true, string.Empty);
		}
		else
		{
			this.resetProgressWhenNotShooting = false;
		}
	}

	public override void onGoalCompleted()
	{
		base.onGoalCompleted();
	}
}
