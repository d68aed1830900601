/*
 * Runs a survival level with two infinite soldier factories (shooters and kamikazes), plane/tank
 * enemy sets and extra BasicTank convoys that update spawns on a timer. The goal starts as
 * surviving 20 seconds (30 in hard mode), and survival level 1 switches it to 14 propeller kills.
 * calculateDifficulty scales the factories and sets tanksToSpawnCount from survival level 3.
 * update reads tanksToSpawnCount each time spawnTanksTimer runs out, so a convoy has no tanks
 * until that count rises above zero. startNextWaveInInfiniteLevels resets the convoy timer to 5 at
 * each new wave.
 */
using Rewired;
using UnityEngine;

public class LevelDesertPlanesTanksSoldiers : Level
{
	private EnemyFactory kamikazeSoldiersFactory;

	private EnemyFactory soldiersShootersFactory;

	private int tanksToSpawnCount;

	private static ChanceStruct<int> sides;

	/// <summary>
	/// Countdown reload value used after each convoy.
	/// </summary>
	private float spawnTanksTimerLength = 6f;

	private float shootBulletsTimer = 5f;

	/// <summary>
	/// Countdown until the next convoy, decreased by timeElapsed in update.
	/// </summary>
	private float spawnTanksTimer = 5f;

	private int counter;

	private int side;

	private int counter2;

	static LevelDesertPlanesTanksSoldiers()
	{
		System.Collections.Generic.List<int> sidePool = new System.Collections.Generic.List<int>();
		sidePool.Add(0);
		sidePool.Add(0);
		sidePool.Add(1);
		sidePool.Add(1);
		sidePool.Add(2);
		sidePool.Add(2);
		sidePool.Add(3);
		sidePool.Add(3);
		LevelDesertPlanesTanksSoldiers.sides = new ChanceStruct<int>(sidePool, true);
	}

	public override void Construct()
	{
		Level.index = 0;
		base.Construct();
		this.addBackground(Data.instance.SpriteLevelBackgroundNew1, null, 1f, 1f, false);
		this.setWeather();
		this.addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		this.addPeakWave(3, 1, 2f, 0.5f, true);
		this.addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		this.addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		this.addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		this.addPeakWave(3, 1, 2f, 0.5f, false);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		this.addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		this.addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		soldiersShootersFactory = FlxNew.Create<EnemyFactory>(false);
		soldiersShootersFactory.Construct(typeof(Soldier), 36, 0.02f, true, false, 20f, null, -1000f, null);
		soldiersShootersFactory.setupInfiniteSpawn(4f, true);
		this.enemyFactories.Add(soldiersShootersFactory);
		kamikazeSoldiersFactory = FlxNew.Create<EnemyFactory>(false);
		kamikazeSoldiersFactory.Construct(typeof(SoldierKamikazeBasic), 48, 0.02f, true, false, 20f, null, -1000f, null);
		kamikazeSoldiersFactory.setupInfiniteSpawn(4f, true);
		this.enemyFactories.Add(kamikazeSoldiersFactory);
		System.Collections.Generic.List<object> enemySet = new System.Collections.Generic.List<object>();
		enemySet.Add(typeof(AirPlaneAvoidsWhenNear));
		enemySet.Add(typeof(BasicTank));
		enemySet.Add(typeof(BasicTank));
		this.addEnemySet(enemySet);
		enemySet = new System.Collections.Generic.List<object>();
		enemySet.Add(typeof(AirPlaneAvoidsWhenNear));
		enemySet.Add(typeof(BasicTank));
		enemySet.Add(typeof(BasicTank));
		this.addEnemySet(enemySet);
		if (!Level.isHardMode)
		{
			this.setGoal(Level.GOAL_SURVIVE_X_SECONDS, 20f, true, string.Empty);
		}
		else
		{
			this.setGoal(Level.GOAL_SURVIVE_X_SECONDS, 30f, true, string.Empty);
		}
		this.startLevel();
	}

	/// <summary>
	/// Hard mode starts level spawning at 0.4, ten times the normal 0.04. It also turns on bullet
	/// release for kamikaze soldiers.
	/// </summary>
	protected override void setStartDifficulty()
	{
		base.tankHealthMulti = 1.5f;
		this.setStartShootSpeedMulti(0.75f);
		if (Level.isHardMode)
		{
			this.setStartLevelSpawningSpeed(0.4f);
			this.setStartMovementSpeed(1f);
			base.globalSpawnSpeedMulti = 1.4f;
			this.kamikazeSoldiersReleaseBullets = true;
		}
		else
		{
			this.setStartLevelSpawningSpeed(0.04f);
		}
	}

	/// <summary>
	/// From survival level 3 the values are recomputed from start values, so repeated calls do not
	/// compound. For example, level 5 gives levelsAboveThree 2: +10 soldiers per factory, delay
	/// times 0.85^2 ≈ 0.72, and 4 tanks per convoy.
	/// </summary>
	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		if (this.survivalLevel >= 3)
		{
			int levelsAboveThree = this.survivalLevel - 3;
			kamikazeSoldiersFactory.numberOfEnemiesToSpawn = kamikazeSoldiersFactory.startNumberOfEnemiesToSpawn + levelsAboveThree * 5;
			soldiersShootersFactory.numberOfEnemiesToSpawn = soldiersShootersFactory.startNumberOfEnemiesToSpawn + levelsAboveThree * 5;
			// Only the shooter factory's delay is scaled here. The kamikaze factory's delay is
			// overwritten in update during the first two tasks.
			soldiersShootersFactory.infiniteFactoryDelay = soldiersShootersFactory.startInfiniteFactoryDelay * UMath.pow(0.85f, (float)levelsAboveThree);
			this.shootSpeedMulti = this.startShootSpeedMulti + (float)levelsAboveThree * 0.1f;
			tanksToSpawnCount = levelsAboveThree * 2;
		}
		else
		{
			// Below level 3 the changes compound on each call: two calls leave 0.85 × 0.85 =
			// 0.7225 of the delay and add 0.32 to shootSpeedMulti.
			soldiersShootersFactory.infiniteFactoryDelay *= 0.85f;
			this.shootSpeedMulti = this.shootSpeedMulti + 0.16f;
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		// Both branches set the same goal of 14 propeller kills.
		if (this.survivalLevel == 1)
		{
			if (Level.isHardMode)
			{
				this.setGoal(Level.GOAL_KILL_WITH_PROPELLERS, 14f, true, string.Empty);
			}
			else
			{
				this.setGoal(Level.GOAL_KILL_WITH_PROPELLERS, 14f, true, string.Empty);
			}
		}
		// The first convoy of each wave comes 5 seconds in, and later ones come every
		// spawnTanksTimerLength (6).
		spawnTanksTimer = 5f;
	}

	public override void update()
	{
		base.update();
		if (Level.isHardMode)
		{
			// Reasserted on every update, not only at the start.
			this.kamikazeSoldiersReleaseBullets = true;
		}
		// Returning here also pauses the convoy countdown while spawning is off.
		if (!this.isSpawningEnabled)
		{
			return;
		}
		// During the first two tasks the kamikaze delay eases with goal progress: from 3 to 1.5 in
		// task 0, and from 2 to 1 in task 1.
		if (base.tasksCompletedCount == 0 || base.tasksCompletedCount == 1)
		{
			if (base.tasksCompletedCount == 1)
			{
				kamikazeSoldiersFactory.infiniteFactoryDelay = this.scaleclamp(this.getGoalProgress(), 0f, 1f, 2f, 1f);
			}
			else
			{
				kamikazeSoldiersFactory.infiniteFactoryDelay = this.scaleclamp(this.getGoalProgress(), 0f, 1f, 3f, 1.5f);
			}
		}
		spawnTanksTimer -= timeElapsed;
		if (spawnTanksTimer < 0f)
		{
			spawnTanksTimer = spawnTanksTimerLength;
			// Below survival level 3 this count is 0, so the loop spawns nothing.
			int tankCount = tanksToSpawnCount;
			float num2 = FlxG.height * 0.7f;
			BasicTank previousTank = null;
			// All tanks of one convoy share a single group index.
			int groupIndex = Enemy.increaseAndGetGroupEnemyIndex();
			for (int i = 0; i < tankCount; i++)
			{
				BasicTank currentTank = Level._level.spawnEnemy(typeof(BasicTank), true) as BasicTank;
				// Each tank is first pushed 70 units from its spawn point toward the point
				// (FlxG.center, FlxG.center).
				float pushDistance = 70f;
				float angleToCenter = currentTank.angleTowards(FlxG.center, FlxG.center);
				currentTank.x += lengthdir_x(pushDistance, angleToCenter);
				currentTank.y += lengthdir_y(pushDistance, angleToCenter);
				currentTank.health = 4f;
				currentTank.enemyGroupIndex = groupIndex;
				SpawnPoint spawnPoint = currentTank.spawnPoint;
				spawnPoint.zoneWidthAdd = spawnPoint.zoneHeightAdd = 100f;
				if (currentTank != null)
				{
					// Every convoy tank counts toward the current wave. If it finishes the wave,
					// the next wave is selected partway through the loop.
					base.waveFinished = this.wave.signalEnemySpawn(currentTank);
					if (base.waveFinished)
					{
						this.selectNextWave();
					}
				}
				// Each tank after the first is moved to within ±49 (0.7 × 70) of the previous tank
				// on each axis and takes its angle and speed, so the convoy moves as one chain.
				if (previousTank != null)
				{
					currentTank._x = previousTank._x + this.randomRange(pushDistance * 0.7f, (0f - pushDistance) * 0.7f);
					currentTank._y = previousTank._y + this.randomRange(pushDistance * 0.7f, (0f - pushDistance) * 0.7f);
					float previousAngle = previousTank.angle;
					currentTank.direction = previousAngle;
					currentTank.angle = previousAngle;
					currentTank.setVelocity(previousTank.speed, currentTank.direction);
				}
				previousTank = currentTank;
			}
		}
	}

	protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
	}
}
