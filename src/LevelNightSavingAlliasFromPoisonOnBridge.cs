/*
 * Runs a night bridge level where the player saves allies sent in by an edge spawner while poison
 * nuke tanks, submarines and planes attack. Construct sets up the water zones, waves, enemy sets
 * and factories. The save goal is 450 in hard or score mode, otherwise 240. setStartDifficulty and
 * calculateDifficulty adjust spawn and shoot speeds, and calculateDifficulty also sets the tank
 * counter from survivalLevel. In score mode, update calls spawnTanks every 4 seconds, and each
 * call sends in a larger group as the counter grows.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Rewired;
using DG.Tweening;

public class LevelNightSavingAlliasFromPoisonOnBridge : Level {
	
	private EnemyFactory poisonNukeTankFactory;
	private EnemyFactory laserSubmarineFactory;
	private float spawnTanksTimer;
	private int tankNumberCounter;
	/// <summary>
	/// Sides 0 and 1 each appear twice, so top and bottom are equally likely.
	/// </summary>
	private ChanceStruct<int> sides = new ChanceStruct <int>(new List<int> {
		  0,0,
		  1,1,
	}, true);
	
	public LevelNightSavingAlliasFromPoisonOnBridge() : base() {
		// The first score-mode tank group arrives 4 seconds after start.
		spawnTanksTimer = 4;
	}
	
	override public void Construct() {
		index = 0;
		base.Construct();
		
		addBackground(Data.instance.SpriteLevelBackground7, Data.instance.SpriteLevelWaterBackground7);
		
		addWaterZone(20, 28, 32, 532); // left vertical
		addWaterZone(60, 88, 32, 408); // left vertical
		addWaterZone(528, 32, 32, 528); // right vertical
		addWaterZone(488, 88, 32, 408); // right vertical
		
		setWeather();
		
		addWave(8, 2f, 0.7f, 1);
		addWave(3, 3f, 1.5f, -1f);
		addWave(6, 2f, 0.7f, 1);
		addWave(3, 3f, 2f, -1f);
		addWave(7, 2f, 0.9f, 1.2f);
		addWave(3, 3f, 2f, -1f);

		if (!isHardMode) {
			addEnemySet(new List<object>{
				typeof(LaserSubmarine), typeof(AirPlane), typeof(PoisonNukeTank)
			});
			addEnemySet(new List<object>{
				typeof(LaserSubmarine), typeof(AirPlane), typeof(PoisonNukeTank)
			});
			addEnemySet(new List<object>{
				typeof(PoisonNukeTank), typeof(LaserSubmarine), typeof(AirPlane)
			});
		} else {
			addEnemySet(new List<object>{
				typeof(PoisonNukeTank), typeof(LaserSubmarine), typeof(AirPlane), typeof(PoisonNukeTank)
			});
			addEnemySet(new List<object>{
				typeof(PoisonNukeTank), typeof(LaserSubmarine), typeof(AirPlane), typeof(PoisonNukeTank)
			});
			addEnemySet(new List<object>{
				typeof(PoisonNukeTank), typeof(LaserSubmarine), typeof(PoisonNukeTank), typeof(AirPlane)
			});
		}
		
		// This spawner's speed is raised to 5 in hard mode, and its spawning is paused in score
		// mode by setStartDifficulty.
		nukeSpawner = FlxNew.Create<NukeSpawner>(false).Construct();
		nukeSpawner.nukeSpawnSpeed = 3;
		nukeSpawner.spawnGasBullets = true;

		AllyEdgeSpawner ally = FlxNew.Create<AllyEdgeSpawner>(false).Construct();
		ally.isMiddleTarget = true;
		ally.index = 6;
		ally.spawnSpeedMulti = 1.5f;
		ally.spawnNumberAdd = 36;
		game.backgroundLayer.add(ally);
		
		poisonNukeTankFactory = FlxNew.Create<EnemyFactory>(false).Construct(typeof (PoisonNukeTank), 1, 0.2f, false);
		poisonNukeTankFactory.setupInfiniteSpawn(4.4f);
		enemyFactories.Add(poisonNukeTankFactory);
		
		if (isHardMode || isScoreMode) {
			laserSubmarineFactory = FlxNew.Create<EnemyFactory>(false).Construct(typeof (LaserSubmarine), 1, 0.2f, false);
			laserSubmarineFactory.setupInfiniteSpawn(4.4f);
			enemyFactories.Add(laserSubmarineFactory);

			setGoal(Level.GOAL_SAVE_PUSSIES, 450);
		} else {
			setGoal(Level.GOAL_SAVE_PUSSIES, 240);
		}
		
		startLevel();
	}
	
	
	
	override protected void setStartDifficulty() {
		if (isHardMode) {
			nukeSpawner.nukeSpawnSpeed = 5;
			SetHardDifficulty(1.1f, 0.95f, 1.34f, 2f);
		}
		
		// The start spawn speed is the current level multiplier plus 0.2.
		setStartLevelSpawningSpeed(levelSpawnSpeedMulti + 0.2f);
		setStartShootSpeedMulti(shootSpeedMulti);
		
		
		// Score mode grows slower per wave: 0.1 spawn and 0.02 speed, against 0.4 and 0.05
		// otherwise.
		if (isScoreMode) {
			addSpawnMultiPerWave = 0.1f;
			addSpeedMultiPerWave = 0.02f;
			nukeSpawner.pauseSpawningFlag = true;
		} else {
			addSpawnMultiPerWave = 0.4f;
			addSpeedMultiPerWave = 0.05f;
		}
		
		if (isScoreMode) {
			addWaterZone(20, 28, 32, 532); // left vertical
			addWaterZone(60, 88, 32, 408); // left vertical
			addWaterZone(528, 32, 32, 528); // right vertical
			addWaterZone(488, 88, 32, 408); // right vertical
		}
	}
	
	override protected void calculateDifficulty() {
		base.calculateDifficulty();

		if (survivalLevel >= 3) {
			// From survival level 3 on, the counter jumps 7 per level, so level 5 starts at 14 and
			// spawnTanks begins with larger groups.
			tankNumberCounter = (survivalLevel - 3) * 7;
		}
		
		// Shoot speed is recomputed from the start value each time, at 0.2 per survival level,
		// rather than accumulating.
		shootSpeedMulti = startShootSpeedMulti + survivalLevel * 0.2f;
	}
	
	override protected void startNextWaveInInfiniteLevels(bool increaseGoalCount = true) {
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		
		if (survivalLevel == 1) {
			setGoal(Level.GOAL_SAVE_PUSSIES, 120);
			// Only survival level 1 resets goal progress when overdrive is used; every later level
			// turns it off.
			resetProgressWhenUseOverdrive = true;
		} else {
			resetProgressWhenUseOverdrive = false;
		}
	}
	
	override public void update() {
		base.update();

		if (isScoreMode) {
			spawnTanksTimer -= timeElapsed;
			if (spawnTanksTimer < 0) {
				spawnTanksTimer = 4;
				spawnTanks();
			}
		}
	}

	override protected WaterZone addWaterZone(float x, float y, int w, int h, bool centerByX = false, bool centerByY = false, float angle = 0, bool cutHole = false) {
		int bigBorder = 26;

		// Zones left of x = 240 move 26 further left and the others 26 further right, and every
		// zone loses 6 in width. For example, (20, w 32) becomes x -6 with w 26, and (528, w 32)
		// becomes x 554 with w 26.
		if (x < 240) {
			x -= bigBorder;
		} else {
			x += bigBorder;
		}

		w = w - 6;

		// cutHole is always passed as false, whatever the caller asks for.
		return base.addWaterZone(x, y, w, h, centerByX, centerByY, angle, false);
	}

	override protected void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1, float endSpawnSpeed = -1, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1) {
		// A value of -1 means no end speed, so it is passed through unchanged. Otherwise it is
		// scaled by 1.1, so 1.2 becomes 1.32. The start speed is always scaled by 1.1.
		if (endSpawnSpeed != -1) {
			endSpawnSpeed *= 1.1f;
		}
		base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed * 1.1f, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);

	}
	
	protected void spawnTanks() {
		float direction = UMath.random() * 360;
		Enemy firstEnemy = null;
		int enemyNumber = 1;
		float spawnMulti = 1.0f;
		// Higher counter values mean larger groups with weaker tanks. After the +2 and the 0.75
		// factor below, counter 0 gives 4 tanks at 0.5625, and counter 45 gives 13 + 2 = 15, then
		// 17 tanks at 0.225.
		if (tankNumberCounter < 2) {
			enemyNumber = 2;
			spawnMulti = 0.75f;
		} else if (tankNumberCounter < 4) {
			enemyNumber = 3;
			spawnMulti = 0.5f;
		} else if (tankNumberCounter < 6) {
			enemyNumber = 4;
			spawnMulti = 0.4f;
		} else if (tankNumberCounter < 9) {
			enemyNumber = 6;
			spawnMulti = 0.3f;
		} else if (tankNumberCounter < 12) {
			enemyNumber = 7;
			spawnMulti = 0.3f;
		} else if (tankNumberCounter < 15) {
			enemyNumber = 8;
			spawnMulti = 0.3f;
		} else if (tankNumberCounter < 18) {
			enemyNumber = 9;
			spawnMulti = 0.3f;
		} else if (tankNumberCounter < 22) {
			enemyNumber = 10;
			spawnMulti = 0.3f;
		} else if (tankNumberCounter < 27) {
			enemyNumber = 11;
			spawnMulti = 0.3f;
		} else if (tankNumberCounter < 32) {
			enemyNumber = 12;
			spawnMulti = 0.3f;
		} else if (tankNumberCounter < 37) {
			enemyNumber = 13;
			spawnMulti = 0.3f;
		} else {
			enemyNumber = 13 + UMath.floor((tankNumberCounter - 37) / 4);
			spawnMulti = 0.3f;
		}
		enemyNumber += 2;
		spawnMulti *= 0.75f;
		
		tankNumberCounter += 1;
		
		// The group enters near the horizontal center, 120 units past the top or bottom.
		int randomSide = sides.getRndElement();
		float firstX = 0;
		float firstY = 0;
		int groupIndex = Enemy.increaseAndGetGroupEnemyIndex();
		for (int i = 0; i < enemyNumber; i++) {
			Enemy enemy = spawnEnemy(typeof(BasicTank), true);

			float offset = 70;

			if (randomSide == 0) {
				enemy._x = FlxG.center + randomRange(100, -100);
				enemy.y = -120;
			} else {
				enemy._x = FlxG.center + randomRange(100, -100);
				enemy.y = FlxG.height + 120;
			}

			if (firstEnemy == null) {
				firstX = enemy._x;
				firstY = enemy._y;
			}
				
			// Health also grows from 1 times at survival level 4 to 1.3 times at level 8.
			enemy.health = 1.5f * enemy.startHealth * spawnMulti * scaleclamp(survivalLevel, 4, 8, 1, 1.3f);
			enemy.enemyGroupIndex = groupIndex;
			enemy.spawnPoint.zoneHeightAdd = enemy.spawnPoint.zoneWidthAdd = 100;

			enemy.ammoSpawnNumber = 2;

			// After the first tank, each tank is placed within 63 units of the first one's
			// position. It copies the angle and speed of the tank spawned just before it, so the
			// whole group moves together.
			if (firstEnemy != null) {
				enemy._x = firstX + randomRange(offset * 0.9f, -offset * 0.9f);
				enemy._y = firstY + randomRange(offset * 0.9f, -offset * 0.9f);
				enemy.angle = enemy.direction = firstEnemy.angle;
				enemy.setVelocity(firstEnemy.speed, enemy.direction);
			}
			// From here on firstEnemy holds the tank just spawned, not the group's first tank. The
			// stored firstX and firstY still hold the first tank's position.
			firstEnemy = enemy;
		}
	}
}
