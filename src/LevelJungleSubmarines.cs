/*
 * Builds a water-framed submarine level, then adjusts its difficulty as survival waves advance.
 * Construct sets up the background, timed waves, four water strips and two endlessly spawning
 * enemy factories, each with a shorter delay in hard mode. It then queues the immediate and
 * delayed enemy sets, picks the goal by difficulty and starts the level; in normal mode it adds
 * two ally spawners afterwards. calculateDifficulty shrinks both factories' spawn delays each
 * survival level, and startNextWaveInInfiniteLevels swaps in a stricter goal at survival level 1.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class LevelJungleSubmarines : Level
{
	EnemyFactory soldierSwimmersFactory;
	EnemyFactory laserSubmarinesFactory;

	public LevelJungleSubmarines(){}
	public override void Construct()
	{
		Level.index = 0;
		base.Construct();
		addBackground(Data.instance.SpriteLevelBackground2, Data.instance.SpriteLevelWaterBackground2, 1f, 1f, false);
		addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
		addPeakWave(3, 1, 2f, 0.5f, true);
		addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addPeakWave(3, 1, 2f, 0.5f, false);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		if(!Level.isHardMode)
		{
			// The four rectangles frame the arena: tall strips at x 36 and x 504, each 516 high,
			// and wide strips 508 across at y 33 and y 502.
			addWaterZone(36f, 32f, 46, 516, false, false, 0f, false);
			addWaterZone(504f, 32f, 40, 516, false, false, 0f, false);
			addWaterZone(36f, 33f, 508, 48, false, false, 0f, false);
			addWaterZone(36f, 502f, 508, 46, false, false, 0f, false);
		}
		else
		{
			addWaterZone(36f, 32f, 46, 516, false, false, 0f, false);
			addWaterZone(504f, 32f, 40, 516, false, false, 0f, false);
			addWaterZone(36f, 33f, 508, 48, false, false, 0f, false);
			addWaterZone(36f, 502f, 508, 46, false, false, 0f, false);
		}
		// Swimmers come 35 at a time on an endless 5 s cycle; in hard mode a second setup call
		// with 3 s follows, and calculateDifficulty later scales the factory's
		// startInfiniteFactoryDelay.
		soldierSwimmersFactory = FlxNew.Create<EnemyFactory>(false);
		soldierSwimmersFactory.Construct(typeof(SoldierSwimmer), 35, 0f, true, false, 20f, null, -1000f, null);
		soldierSwimmersFactory.setupInfiniteSpawn(5f, true);
		if(Level.isHardMode)
		{
			soldierSwimmersFactory.setupInfiniteSpawn(3f, true);
		}
		enemyFactories.Add(soldierSwimmersFactory);
		// Laser submarines come one at a time on an endless 6 s cycle, or 4 s in hard mode.
		laserSubmarinesFactory = FlxNew.Create<EnemyFactory>(false);
		laserSubmarinesFactory.Construct(typeof(LaserSubmarine), 1, 0.1f, false, false, 20f, null, -1000f, null);
		laserSubmarinesFactory.setupInfiniteSpawn(6f, true);
		if(Level.isHardMode)
		{
			laserSubmarinesFactory.setupInfiniteSpawn(4f, true);
		}
		enemyFactories.Add(laserSubmarinesFactory);
		if(!Level.isHardMode)
		{
			// Normal mode only: an opening mixed set, plus a cap of two laser submarines on
			// screen.
			List<object> enemies = new List<object>();
			enemies.Add(typeof(LaserSubmarine));
			enemies.Add(typeof(BasicTank));
			enemies.Add(typeof(AirPlaneAvoidsWhenNear));
			addEnemySet(enemies);
			addEnemyLimit(FlxNew.Create<EnemyLimit>(false).Construct(typeof(LaserSubmarine), 2));
		}
	{
		List<object> enemies = new List<object>();
		enemies.Add(typeof(LaserSubmarine));
		enemies.Add(typeof(BasicTank));
		enemies.Add(typeof(LaserSubmarine));
		addEnemySet(enemies);
	}
	{
		List<object> enemies = new List<object>();
		enemies.Add(typeof(LaserSubmarine));
		enemies.Add(typeof(AirPlaneAvoidsWhenNear));
		enemies.Add(typeof(LaserSubmarine));
		enemies.Add(typeof(AirPlaneAvoidsWhenNear));
		addDelayedEnemySet(FlxNew.Create<EnemyList>(false).Construct(enemies));
	}
	{
		List<object> enemies = new List<object>();
		enemies.Add(typeof(BasicTank));
		enemies.Add(typeof(LaserSubmarine));
		enemies.Add(typeof(AirPlaneAvoidsWhenNear));
		enemies.Add(typeof(LaserSubmarine));
		addDelayedEnemySet(FlxNew.Create<EnemyList>(false).Construct(enemies));
	}
	{
		List<object> enemies = new List<object>();
		enemies.Add(typeof(LaserSubmarine));
		enemies.Add(typeof(LaserSubmarine));
		enemies.Add(typeof(AirPlaneAvoidsWhenNear));
		enemies.Add(typeof(LaserSubmarine));
		addDelayedEnemySet(FlxNew.Create<EnemyList>(false).Construct(enemies));
	}
	{
		List<object> enemies = new List<object>();
		enemies.Add(typeof(LaserSubmarine));
		enemies.Add(typeof(BasicTank));
		enemies.Add(typeof(LaserSubmarine));
		enemies.Add(typeof(LaserSubmarine));
		addDelayedEnemySet(FlxNew.Create<EnemyList>(false).Construct(enemies));
	}
		setWeather();
		// Hard mode asks for 23 kills; normal mode asks for 150 rescues.
		if(Level.isHardMode)
		{
			setGoal(Level.GOAL_KILL_ALL, 23f, true, string.Empty);
		}
		else
		{
			setGoal(Level.GOAL_SAVE_PUSSIES, 150f, true, string.Empty);
		}
		startLevel();
		if(!Level.isHardMode)
		{
			// Both spawners are added after startLevel and target the middle; they differ only in
			// spawnNumberAdd (50 and 40) and speedMulti (0.4 and 0.5).
			AllyEdgeSpawner allyEdgeSpawner;
			allyEdgeSpawner = FlxNew.Create<AllyEdgeSpawner>(false);
			allyEdgeSpawner.Construct();
			allyEdgeSpawner.index = 20;
			allyEdgeSpawner.spawnSpeedMulti = 0.75f;
			allyEdgeSpawner.spawnNumberAdd = 50;
			allyEdgeSpawner.isMiddleTarget = true;
			allyEdgeSpawner.speedMulti = 0.4f;
			allyEdgeSpawner.reduceSpawnSpeedWithMoreAlliasOnScreen = false;
			game.backgroundLayer.add(allyEdgeSpawner);
			AllyEdgeSpawner allyEdgeSpawner2;
			allyEdgeSpawner2 = FlxNew.Create<AllyEdgeSpawner>(false);
			allyEdgeSpawner2.Construct();
			allyEdgeSpawner2.index = 20;
			allyEdgeSpawner2.spawnSpeedMulti = 0.75f;
			allyEdgeSpawner2.spawnNumberAdd = 40;
			allyEdgeSpawner2.isMiddleTarget = true;
			allyEdgeSpawner2.speedMulti = 0.5f;
			allyEdgeSpawner2.reduceSpawnSpeedWithMoreAlliasOnScreen = false;
			game.backgroundLayer.add(allyEdgeSpawner2);
		}
	}

	protected override void setStartDifficulty()
	{
		// Hard mode goes through SetHardDifficulty, while normal mode cuts the spawning speed to
		// 30% of levelSpawnSpeedMulti; both then record the current shootSpeedMulti as the
		// starting shoot speed.
		if(Level.isHardMode)
		{
			SetHardDifficulty(1.2f, 1.05f, 1.45f, 2f);
		}
		else
		{	
			setStartLevelSpawningSpeed(levelSpawnSpeedMulti * 0.3f);
		}
		setStartShootSpeedMulti(shootSpeedMulti);
	}


	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		// Worked case: at survival level 5, s is 2, so swimmers per batch become the start count
		// plus 10. Both delays become start × 0.9^5 ≈ 0.59 × start, so a 5 s cycle falls to about
		// 2.95 s, and shoot speed becomes start + 0.5.
		int s = survivalLevel;
		if(level.survivalLevel >= 3)
		{
			s -= 3;
		}
		if(level.survivalLevel >= 3)
		{
			soldierSwimmersFactory.numberOfEnemiesToSpawn = soldierSwimmersFactory.startNumberOfEnemiesToSpawn + s * 5;
		}
		soldierSwimmersFactory.infiniteFactoryDelay = soldierSwimmersFactory.startInfiniteFactoryDelay * UMath.pow(0.9f, survivalLevel);
		laserSubmarinesFactory.infiniteFactoryDelay = laserSubmarinesFactory.startInfiniteFactoryDelay * UMath.pow(0.9f, survivalLevel);
		shootSpeedMulti = startShootSpeedMulti + survivalLevel * 0.1f;
	}


	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		// Survival level 1 brings a goal that resets its progress on shooting (hard) or on
		// overdrive use (normal); every other level clears both reset flags.
		if(survivalLevel == 1)
		{
			if(Level.isHardMode)
			{
				resetProgressWhenShooting = true;
				setGoal(Level.GOAL_COLLECT_POWERUPS, 80f, true, string.Empty);
			}
			else
			{
				resetProgressWhenUseOverdrive = true;
				setGoal(Level.GOAL_SAVE_PUSSIES, 120f, true, string.Empty);
			}
		}
		else
		{
			resetProgressWhenShooting = false;
			resetProgressWhenUseOverdrive = false;
		}
		if(survivalLevel == 2)
		{
			// Survival level 2 raises the spawn speed multiplier by a flat 3 once.
			level.levelSpawnSpeedMulti += 3f;
		}
	}

	public override void enemyKilledSignal(Enemy enemy)
	{
		base.enemyKilledSignal(enemy);
	}
}
