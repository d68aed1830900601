using Rewired;
using UnityEngine;

public class LevelDesertPlanesTanksSoldiers : Level
{
	private EnemyFactory kamikazeSoldiersFactory;

	private EnemyFactory soldiersShootersFactory;

	private int tanksToSpawnCount;

	private static ChanceStruct<int> sides;

	private float spawnTanksTimerLength = 6f;

	private float shootBulletsTimer = 5f;

	private float spawnTanksTimer = 5f;

	private int counter;

	private int side;

	private int counter2;

	/// <summary>
	/// Each side appears twice in the pool of four sides.
	/// </summary>
	static LevelDesertPlanesTanksSoldiers()
	{
		System.Collections.Generic.List<int> val = new System.Collections.Generic.List<int>();
		val.Add(0);
		val.Add(0);
		val.Add(1);
		val.Add(1);
		val.Add(2);
		val.Add(2);
		val.Add(3);
		val.Add(3);
		LevelDesertPlanesTanksSoldiers.sides = new ChanceStruct<int>(val, true);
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
		System.Collections.Generic.List<object> list = new System.Collections.Generic.List<object>();
		list.Add(typeof(AirPlaneAvoidsWhenNear));
		list.Add(typeof(BasicTank));
		list.Add(typeof(BasicTank));
		this.addEnemySet(list);
		list = new System.Collections.Generic.List<object>();
		list.Add(typeof(AirPlaneAvoidsWhenNear));
		list.Add(typeof(BasicTank));
		list.Add(typeof(BasicTank));
		this.addEnemySet(list);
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
	/// compound. For example, level 5 gives num 2: +10 soldiers per factory, delay times 0.85^2 ≈
	/// 0.72, and 4 tanks per convoy.
	/// </summary>
	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		if (this.survivalLevel >= 3)
		{
			int num = this.survivalLevel - 3;
			kamikazeSoldiersFactory.numberOfEnemiesToSpawn = kamikazeSoldiersFactory.startNumberOfEnemiesToSpawn + num * 5;
			soldiersShootersFactory.numberOfEnemiesToSpawn = soldiersShootersFactory.startNumberOfEnemiesToSpawn + num * 5;
			soldiersShootersFactory.infiniteFactoryDelay = soldiersShootersFactory.startInfiniteFactoryDelay * UMath.pow(0.85f, (float)num);
			this.shootSpeedMulti = this.startShootSpeedMulti + (float)num * 0.1f;
			tanksToSpawnCount = num * 2;
		}
		else
		{
			soldiersShootersFactory.infiniteFactoryDelay *= 0.85f;
			this.shootSpeedMulti = this.shootSpeedMulti + 0.16f;
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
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
		// The convoy timer restarts each wave, so the first convoy comes 5 seconds into it.
		spawnTanksTimer = 5f;
	}

	public override void update()
	{
		base.update();
		if (Level.isHardMode)
		{
			// Reapplied every frame, so hard mode keeps kamikaze soldiers firing bullets even if
			// the base class resets the flag.
			this.kamikazeSoldiersReleaseBullets = true;
		}
		if (!this.isSpawningEnabled)
		{
			return;
		}
		// In the first two goals, kamikaze delay falls as goal progress rises, from 3 to 1.5
		// seconds, then from 2 to 1.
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
		// A convoy of tanksToSpawnCount tanks is spawned every 6 seconds. The count is zero until
		// survival level 3 is reached.
		spawnTanksTimer -= timeElapsed;
		if (spawnTanksTimer < 0f)
		{
			spawnTanksTimer = spawnTanksTimerLength;
			int num = tanksToSpawnCount;
			float num2 = (float)FlxG.height * 0.7f;
			BasicTank basicTank = null;
			// All tanks in one convoy share a group index.
			int num3 = Enemy.increaseAndGetGroupEnemyIndex();
			for (int i = 0; i < num; i++)
			{
				BasicTank basicTank2 = Level._level.spawnEnemy(typeof(BasicTank), true) as BasicTank;
				// The tank is pushed 70 units from its spawn point toward the center.
				float num4 = 70f;
				float num5 = basicTank2.angleTowards(FlxG.center, FlxG.center);
				basicTank2.x += lengthdir_x(num4, num5);
				basicTank2.y += lengthdir_y(num4, num5);
				basicTank2.health = 4f;
				basicTank2.enemyGroupIndex = num3;
				SpawnPoint spawnPoint = basicTank2.spawnPoint;
				float num6 = (spawnPoint.zoneHeightAdd = 100f);
				spawnPoint.zoneWidthAdd = num6;
				if (basicTank2 != null)
				{
					// Convoy tanks count toward the current wave and can end it.
					base.waveFinished = this.wave.signalEnemySpawn(basicTank2);
					if (base.waveFinished)
					{
						this.selectNextWave();
					}
				}
				// Each tank after the first is placed within ±49 of the previous tank and copies
				// its heading and speed, so the convoy moves as one.
				if (basicTank != null)
				{
					basicTank2._x = basicTank._x + this.randomRange(num4 * 0.7f, (0f - num4) * 0.7f);
					basicTank2._y = basicTank._y + this.randomRange(num4 * 0.7f, (0f - num4) * 0.7f);
					float num7 = basicTank.angle;
					basicTank2.direction = num7;
					basicTank2.angle = num7;
					basicTank2.setVelocity(basicTank.speed, basicTank2.direction);
				}
				basicTank = basicTank2;
			}
		}
	}

	protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
	}
}
