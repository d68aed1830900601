/*
 * Ally-rescue level in which swimming allies keep entering from the bottom edge. Construct sets up
 * water zones, an endless soldier factory, an endless laser submarine factory, six enemy sets and
 * scripted waves, with a goal of 800 saved allies (160 on hard). setStartDifficulty fixes the
 * per-wave increments. calculateDifficulty speeds up soldiers and shooting before survival round
 * 3, and from then on only the submarines. update fills spawnAllyTimer every frame and releases
 * pairs of allies from the pool.
 */
using System.Collections.Generic;

public class LevelJungleSavingAlliasThatConstanlySpawnOnBottomOfScreen : Level
{
	private EnemyFactory soldierFactory;

	private EnemyFactory laserSubmarinesFactory;

	private float spawnAllyTimer;

	public LevelJungleSavingAlliasThatConstanlySpawnOnBottomOfScreen()
	{
	}

	public override void Construct()
	{
		index = 0;
		base.Construct();
		addBackground(Data.instance.SpriteLevelBackgroundNew1, Data.instance.SpriteLevelBackgroundWaterTemplate, 1f, 1f, false);
		addWaterZone(0f, 0f, 580, 80, false, false, 0f, true);
		addWaterZone(0f, 0f, 580, 80, false, false, 0f, true);
		addWaterZone(0f, 0f, 580, 80, false, false, 0f, true);
		if (isScoreMode)
		{
			addWaterZone(0f, 0f, 580, 80, false, false, 0f, true);
			addWaterZone(0f, 0f, 580, 80, false, false, 0f, true);
			addWaterZone(0f, 0f, 580, 80, false, false, 0f, true);
		}
		soldierFactory = FlxNew.Create<EnemyFactory>(false);
		// 48 soldiers refilled every 1.5 seconds, plus one laser submarine every 5.5 seconds;
		// calculateDifficulty scales both delays from their start values.
		soldierFactory.Construct(typeof(Soldier), 48, 0.01f, true, false, 20f, null, -1000f, null);
		soldierFactory.setupInfiniteSpawn(1.5f, true);
		enemyFactories.Add(soldierFactory);
		laserSubmarinesFactory = FlxNew.Create<EnemyFactory>(false);
		laserSubmarinesFactory.Construct(typeof(LaserSubmarine), 1, 0.01f, false, false, 20f, null, -1000f, null);
		laserSubmarinesFactory.setupInfiniteSpawn(5.5f, true);
		enemyFactories.Add(laserSubmarinesFactory);
		List<object> list = new List<object>();
		list.Add(typeof(AirPlane));
		list.Add(typeof(LaserSubmarine));
		list.Add(typeof(BasicTank));
		addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(LaserSubmarine));
		list.Add(typeof(AirPlane));
		list.Add(typeof(LaserSubmarine));
		addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(BasicTank));
		list.Add(typeof(LaserSubmarine));
		list.Add(typeof(BasicTank));
		list.Add(typeof(AirPlane));
		addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(BasicTank));
		list.Add(typeof(LaserSubmarine));
		list.Add(typeof(BasicTank));
		list.Add(typeof(AirPlane));
		addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(AirPlane));
		list.Add(typeof(BasicTank));
		list.Add(typeof(LaserSubmarine));
		addEnemySet(list);
		list = new List<object>();
		list.Add(typeof(BasicTank));
		list.Add(typeof(LaserSubmarine));
		list.Add(typeof(BasicTank));
		list.Add(typeof(AirPlane));
		list.Add(typeof(LaserSubmarine));
		list.Add(typeof(AirPlane));
		addEnemySet(list);
		addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		addPeakWave(3, 1, 2f, 0.5f, true);
		addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addPeakWave(3, 1, 2f, 0.5f, false);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		setWeather();
		if (isHardMode)
		{
			setGoal(GOAL_SAVE_PUSSIES, 160f, true, string.Empty);
		}
		else
		{
			setGoal(GOAL_SAVE_PUSSIES, 800f, true, string.Empty);
		}
		startLevel();
	}

	protected override void setStartDifficulty()
	{
		addSpawnMultiPerWave = 0.5f;
		addSpeedMultiPerWave = 0.1f;
		// Laser submarines start at triple health; score mode uses 1.5 with smaller per-wave
		// increments.
		laserSubmarineHealthMulti = 3f;
		if (isScoreMode)
		{
			laserSubmarineHealthMulti = 1.5f;
			addSpawnMultiPerWave = 0.35f;
			addSpeedMultiPerWave = 0.07f;
		}
		// Cut to 40% and then recorded as the starting spawn speed.
		levelSpawnSpeedMulti *= 0.4f;
		setStartLevelSpawningSpeed(levelSpawnSpeedMulti);
		if (isHardMode)
		{
			SetHardDifficulty(1.2f, 1.05f, 1.45f, 2f);
		}
		setStartShootSpeedMulti(shootSpeedMulti);
	}

	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		int levelsPastThree = survivalLevel;
		if (level.survivalLevel >= 3)
		{
			levelsPastThree -= 3;
		}
		if (level.survivalLevel >= 3)
		{
			// From round 3, the submarine delay shrinks by 10% per round past three. With a 5.5
			// start, round 5 gives 5.5 × 0.81 ≈ 4.46 seconds.
			laserSubmarinesFactory.infiniteFactoryDelay = laserSubmarinesFactory.startInfiniteFactoryDelay * UMath.pow(0.9f, levelsPastThree);
		}
		else
		{
			// For example, round 2 gives shooting at start + 0.5 and a soldier delay of start ×
			// 0.81 (1.5 becomes about 1.22).
			shootSpeedMulti = startShootSpeedMulti + survivalLevel * 0.25f;
			soldierFactory.infiniteFactoryDelay = soldierFactory.startInfiniteFactoryDelay * UMath.pow(0.9f, survivalLevel);
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		// Round 1 sets a 400 goal in which using overdrive resets progress; later rounds drop that
		// rule.
		if (survivalLevel == 1)
		{
			setGoal(GOAL_SAVE_PUSSIES, 400f, true, string.Empty);
			resetProgressWhenUseOverdrive = true;
		}
		else
		{
			resetProgressWhenUseOverdrive = false;
		}
	}

	public override void update()
	{
		base.update();
		int livingAllyCount = game.basicAllias.countLiving();
		// Allies come in only while spawning is enabled and fewer than 60 are alive. The timer
		// fills at double rate when the player is within 20 of the bottom edge, at normal rate
		// with fewer than 20 living allies, and at 0.35 otherwise.
		if (this.level.isSpawningEnabled && livingAllyCount < 60)
		{
			if (player._y > FlxG.height - 20f)
			{
				spawnAllyTimer += 2f * timeElapsed;
			}
			else if (livingAllyCount < 20)
			{
				spawnAllyTimer += 1f * timeElapsed;
			}
			else
			{
				spawnAllyTimer += 0.35f * timeElapsed;
			}
			// Each 0.02 of accumulated time releases two allies, at most once per frame, and
			// leftover time carries over. At rate 1 with a timeElapsed of 0.016, pairs come out on
			// four frames out of five.
			if (spawnAllyTimer > 0.02f)
			{
				spawnAllyTimer -= 0.02f;
				for (int i = 0; i < 2; i++)
				{
					// Pooled allies are reused. Construct runs only on first use, then reset
					// clears the old state before the ally swims from just below the screen to a
					// target 30 to 60 above the bottom edge, at the same x.
					Ally ally = game.basicAllias.recycleFromThis(0);
					if (!ally._constructed)
					{
						ally.Construct();
					}
					ally.reset();
					ally.isSwimmer = true;
					ally._x = randomRange(FlxG.height * 0.1f, FlxG.height * 0.9f);
					ally._y = FlxG.height + ally.height;
					ally.targetX = ally._x;
					ally.targetY = FlxG.height - 30f - randomRange(0f, 30f);
					ally.haveSwimoutTarget = true;
				}
			}
		}
	}
}
