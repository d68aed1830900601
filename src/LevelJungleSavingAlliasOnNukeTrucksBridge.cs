/*
 * Ally-rescue level on a bridge between two water zones. Construct builds the waves and the enemy
 * sets, using airplanes where normal mode uses camera enemies on hard. It also adds an endless
 * swimmer factory, an AllyEdgeSpawner, and, on hard or score mode, an endless nuke tank factory.
 * setStartDifficulty and calculateDifficulty tune those factories per mode and per survival round.
 * spawnEnemyFinal turns each camera enemy spawn into a stacked group of six. The addWaterZone
 * override trims every zone added here before handing it to the base.
 */
using System;
using System.Collections.Generic;

public class LevelJungleSavingAlliasOnNukeTrucksBridge : Level
{
	private AllyEdgeSpawner allyEdgeSpawner;

	private EnemyFactory soldierSwimmerFactory;

	private EnemyFactory nukeTanksFactory;

	private int count;

	public LevelJungleSavingAlliasOnNukeTrucksBridge()
	{
	}

	public override void Construct()
	{
		index = 0;
		nukeTankSpawnPositionIndex = 20;
		base.Construct();
		addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		addPeakWave(3, 1, 2f, 0.5f, true);
		addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addPeakWave(3, 1, 2f, 0.5f, false);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addBackground(Data.instance.SpriteLevelBackgroundNew4, Data.instance.SpriteLevelWaterBackground4, 1f, 1f, false);
		if (!isHardMode)
		{
			addWaterZone(96f, 64f, 384, 96, false, false, 0f, false);
			addWaterZone(96f, 416f, 384, 96, false, false, 0f, false);
		}
		else
		{
			// Hard mode widens both zones by 60 on each side, giving x 36 and width 504 instead of
			// 96 and 384, before the override trims them.
			int extraWidthPerSide = 60;
			addWaterZone(96 - extraWidthPerSide, 64f, 384 + extraWidthPerSide * 2, 96, false, false, 0f, false);
			addWaterZone(96 - extraWidthPerSide, 416f, 384 + extraWidthPerSide * 2, 96, false, false, 0f, false);
		}
		// This goal of 20 is replaced after startLevel by 460, or by 240 on hard.
		setGoal(GOAL_SAVE_PUSSIES, 20f, true, string.Empty);
		setWeather();
		List<object> list;
		// Normal mode spreads nuke tanks, camera enemies and laser submarines over four sets; hard
		// mode uses airplanes in place of the camera enemies.
		if (!isHardMode)
		{
			list = new List<object>();
			list.Add(typeof(NukeTank));
			list.Add(typeof(NukeTank));
			list.Add(typeof(BasicCameraEnemy));
			addEnemySet(list);
			list = new List<object>();
			list.Add(typeof(BasicCameraEnemy));
			list.Add(typeof(NukeTank));
			addEnemySet(list);
			list = new List<object>();
			list.Add(typeof(LaserSubmarine));
			list.Add(typeof(BasicCameraEnemy));
			list.Add(typeof(NukeTank));
			addEnemySet(list);
			list = new List<object>();
			list.Add(typeof(NukeTank));
			list.Add(typeof(LaserSubmarine));
			addEnemySet(list);
		}
		else
		{
			list = new List<object>();
			list.Add(typeof(AirPlane));
			list.Add(typeof(NukeTank));
			list.Add(typeof(AirPlane));
			addEnemySet(list);
			list = new List<object>();
			list.Add(typeof(AirPlane));
			list.Add(typeof(NukeTank));
			addEnemySet(list);
			list = new List<object>();
			list.Add(typeof(LaserSubmarine));
			list.Add(typeof(AirPlane));
			list.Add(typeof(NukeTank));
			addEnemySet(list);
			list = new List<object>();
			list.Add(typeof(NukeTank));
			list.Add(typeof(LaserSubmarine));
			addEnemySet(list);
		}
		soldierSwimmerFactory = FlxNew.Create<EnemyFactory>(false);
		// 36 swimmers with a 4 second infinite spawn delay; setStartDifficulty lowers that delay
		// to 2 on hard.
		soldierSwimmerFactory.Construct(typeof(SoldierSwimmer), 36, 0.01f, true, false, 20f, null, -1000f, null);
		soldierSwimmerFactory.setupInfiniteSpawn(4f, true);
		enemyFactories.Add(soldierSwimmerFactory);
		allyEdgeSpawner = FlxNew.Create<AllyEdgeSpawner>(false);
		allyEdgeSpawner.Construct();
		allyEdgeSpawner.isMiddleTarget = false;
		allyEdgeSpawner.index = 3;
		allyEdgeSpawner.spawnSpeedMulti = 1.5f;
		allyEdgeSpawner.spawnNumberAdd = 80;
		allyEdgeSpawner.isMiddleTarget = true;
		game.backgroundLayer.add(allyEdgeSpawner);
		// nukeTanksFactory is created only here, so it stays null in normal mode.
		// calculateDifficulty checks it for null, and setStartDifficulty touches it only in score
		// mode.
		if (isHardMode || isScoreMode)
		{
			nukeTanksFactory = FlxNew.Create<EnemyFactory>(false);
			nukeTanksFactory.Construct(typeof(NukeTank), 1, 0.3f, false, false, 20f, null, -1000f, null);
			nukeTanksFactory.setupInfiniteSpawn(2.6f, true);
			enemyFactories.Add(nukeTanksFactory);
		}
		startLevel();
		if (!isHardMode)
		{
			setGoal(GOAL_SAVE_PUSSIES, 460f, true, string.Empty);
		}
		else
		{
			setGoal(GOAL_SAVE_PUSSIES, 240f, true, string.Empty);
			// On hard, shooting resets goal progress until startNextWaveInInfiniteLevels clears
			// the flag.
			resetProgressWhenShooting = true;
		}
	}

	protected override void setStartDifficulty()
	{
		if (isHardMode)
		{
			soldierSwimmerFactory.setupInfiniteSpawn(2f, true);
		}
		// Nuke tanks start at 0.7 health; hard mode raises that to 1 below.
		setStartNukeTankHealthMulti(0.7f);
		if (isHardMode)
		{
			allyEdgeSpawner.spawnSpeedMulti = 3f;
			SetHardDifficulty(1.1f, 0.95f, 1.34f, 2f);
			setStartNukeTankHealthMulti(1f);
		}
		if (isScoreMode)
		{
			nukeTanksFactory.setupInfiniteSpawn(5f, true);
		}
		if (!isHardMode)
		{
			// Outside hard mode, the level spawn speed drops to 30%.
			levelSpawnSpeedMulti *= 0.3f;
		}
		addSpawnMultiPerWave = 0.4f;
		addSpeedMultiPerWave = 0.05f;
		setStartShootSpeedMulti(shootSpeedMulti);
	}

	/// <summary>
	/// From survival round 3 on, levelsPastThree counts rounds past 3; nuke tanks get 10% weaker
	/// and 4% more frequent per round, and 5 more swimmers are spawned per round.
	/// </summary>
	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		// levelsPastThree is reduced only from round 3 on; below that it equals survivalLevel and
		// goes unused.
		int levelsPastThree = survivalLevel;
		if (level.survivalLevel >= 3)
		{
			levelsPastThree -= 3;
		}
		if (level.survivalLevel >= 3)
		{
			addSpawnMultiPerWave = 0.6f;
			// For example, at round 5 with a 0.7 start this gives 0.7 × 0.9² ≈ 0.567, and the
			// swimmer count becomes its start value plus 10.
			nukeTankHealthMulti = startNukeTankHealthMulti * UMath.pow(0.9f, levelsPastThree);
			if (nukeTanksFactory != null)
			{
				nukeTanksFactory.infiniteFactoryDelay = nukeTanksFactory.startInfiniteFactoryDelay * UMath.pow(0.96f, levelsPastThree);
			}
			soldierSwimmerFactory.numberOfEnemiesToSpawn = soldierSwimmerFactory.startNumberOfEnemiesToSpawn + levelsPastThree * 5;
		}
		else
		{
			// Before round 3, shooting speeds up by 0.2 per round, so round 2 runs at start + 0.4.
			shootSpeedMulti = startShootSpeedMulti + survivalLevel * 0.2f;
		}
		count = survivalLevel;
		// Replaces any AirPlaneAvoidsWhenNear in this round's enemy set with a plain AirPlane;
		// rounds beyond the end of the list are left alone.
		if (count < staticEnemiesSpawnTypes.Count)
		{
			List<object> list = staticEnemiesSpawnTypes[count];
			for (int i = 0; i < list.Count; i++)
			{
				if (list[i] == typeof(AirPlaneAvoidsWhenNear))
				{
					staticEnemiesSpawnTypes[count][i] = typeof(AirPlane);
				}
			}
		}
	}

	protected override void spawnEnemyFinal(Type enemyType2)
	{
		if (enemyType2 == typeof(BasicCameraEnemy))
		{
			Enemy previousEnemy = null;
			// Camera enemies spawn six at a time. Each one after the first is moved to the
			// previous one's position, so all six share the first one's spot.
			for (int i = 0; i < 6; i++)
			{
				Enemy enemy = spawnEnemy(enemyType2, true);
				if (previousEnemy != null)
				{
					enemy._x = previousEnemy._x;
					enemy._y = previousEnemy._y;
				}
				previousEnemy = enemy;
			}
		}
		else
		{
			base.spawnEnemyFinal(enemyType2);
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		// Cleared before the base call, so the hard mode shooting penalty lasts only until the
		// first new wave. Round 1 instead sets a 260 goal in which ally deaths reduce progress.
		resetProgressWhenShooting = false;
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		if (survivalLevel == 1)
		{
			setGoal(GOAL_SAVE_PUSSIES, 260f, true, string.Empty);
			reduceProgressWhenAllyDies = true;
		}
		else
		{
			reduceProgressWhenAllyDies = false;
		}
	}

	protected override WaterZone addWaterZone(float x, float y, int w, int h, bool centerByX = false, bool centerByY = false, float angle = 0f, bool cutHole = false)
	{
		// Zones in the upper area (y < 200) lose 30 from their height. Lower zones move down 30
		// and lose 30, so both shrink on the side facing the middle. Width also loses 6, and
		// cutHole is always passed as false. For example, (96, 416, 384, 96) becomes (96, 446,
		// 378, 66).
		if (y < 200f)
		{
			h -= 30;
		}
		else
		{
			y += 30f;
			h -= 30;
		}
		return base.addWaterZone(x, y, w - 6, h, centerByX, centerByY, angle, false);
	}
}
