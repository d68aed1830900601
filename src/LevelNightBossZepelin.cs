/*
 * Runs a boss level in which a zeppelin is replaced whenever it stops existing, while soldiers,
 * Chinooks and nuke tanks keep spawning. Construct sets up the waves, a shield-spawning nuke
 * spawner and the first boss. Its health is 150, or 200 in hard mode. After each update, spawnBoss
 * rebuilds the boss whenever it no longer exists. Each infinite wave also rebuilds it, with health
 * and bullet immunity depending on survivalLevel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Rewired;
using DG.Tweening;

public class LevelNightBossZepelin : Level {
	
	private EnemyFactory swimmerFactory;
	private float spawnNukeTanksTimer;
	private int subState;
	
	private float normalDiffHealth = 150;
	private float hardDiffHealth = 200;
	
	public LevelNightBossZepelin() : base() {}
	
	// add all spawn waves and backgrounds here
	override public void Construct() {
		isBossLevel = true;
		bossIndex = 2;
		index = 1;
		base.Construct();

		indexName = 23;
		
		addBackground(Data.instance.SpriteLevelBackgroundNight, Data.instance.SpriteLevelBackgroundWaterTemplate);
		
		explosionPushAwayGases = true;
		soldiersShootSpeedMulti = 1.5f;
		
		// Soldiers come from an infinite factory with a 3 second delay, grouped with Chinooks as
		// one enemy set.
		EnemyFactory soldierFactory = FlxNew.Create<EnemyFactory>(false).Construct(typeof (Soldier), 32, 0.1f, true, false, 20f);
		soldierFactory.infinite = true;
		soldierFactory.infiniteFactoryDelay = 3;
		addEnemySet(new List<object> { soldierFactory, typeof(Chinook) });
		
		
		addWave(3, 1f, 1f, 1.6f);
		addWave(5, 2f, 0.6f, 0.9f);
		addPeakWave(4, 6, 2f, 0.5f);
		addWave(3, 3f, 1.5f, -1f);
		addWave(6, 2f, 0.7f, 1f);
		addWave(3, 3f, 2f, -1f);
		addPeakWave(4, 1, 8f, 0.5f, false);
		addWave(7, 2f, 0.9f, 1.2f);
		addWave(3, 3f, 2f, -1f);
		
		setWeather();
		setGoal(Level.GOAL_KILL_BOSS, 1f);
		startLevel();
		
		autonukeTargetSpawnsShields = true;
		nukeSpawner = FlxNew.Create<NukeSpawner>(false).Construct();
		nukeSpawner.nukeSpawnSpeed = 2f;
		nukeSpawner.spawnGasBullets = false;
		nukeSpawner.spawnGasShields = true;
		
		// This cuts the level's spawn speed to 40% of its current value.
		levelSpawnSpeedMulti *= 0.4f;

		boss = spawnEnemy(typeof(ZepelinBig));
		(boss as ZepelinBig).difficulty = 0;
		
		(boss as ZepelinBig).setStartHealth(normalDiffHealth);

		if (isHardMode) {
			speedMulti = 1f;
			globalSpawnSpeedMulti = 1.4f;
			(boss as ZepelinBig).setStartHealth(hardDiffHealth);
		}
	}

	override protected void startNextWaveInInfiniteLevels(bool increaseGoalCount = true) {
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		// Shoot speed grows by 0.25 with every new infinite wave.
		shootSpeedMulti += 0.25f;
		spawnBoss();
		if (survivalLevel == 1) {
			setGoal(Level.GOAL_KILL_BOSS, 1f);
		}
	}

	private void spawnBoss() {
		// The current boss is removed before the new one is spawned. This requires boss to be
		// non-null when spawnBoss is called.
		boss.exists = false;
		boss = null;
		if (survivalLevel == 1) {
			boss = spawnEnemy(typeof(ZepelinBigArmored));
		} else {
			boss = spawnEnemy(typeof(ZepelinBig));
		}
		
		(boss as ZepelinBig).difficulty = 0;
		(boss as ZepelinBig).setStartHealth(normalDiffHealth);
		
		if (isHardMode) {
			(boss as ZepelinBig).setStartHealth(hardDiffHealth);
		}

		// At survival level 0 the health set above is multiplied by four: 150 becomes 600, or 200
		// becomes 800 in hard mode. At level 1 the boss cannot be hurt by bullets and gets 75
		// health. Higher levels keep the normal health with bullets enabled.
		if (survivalLevel == 0) {
			(boss as ZepelinBig).setStartHealth((boss as ZepelinBig).startHealth * 4);
		} else if (survivalLevel == 1) {
			(boss as ZepelinBig).immortalToBullets = true;
			(boss as ZepelinBig).setStartHealth(normalDiffHealth * 0.5f);
		} else {
			(boss as ZepelinBig).immortalToBullets = false;
		}
	}
	
	override public void update() {
		base.update(); 
		if (isSpawningEnabled) {
			spawnNukeTanks();
		
			// A boss that no longer exists, for example after being destroyed, is replaced right
			// away while spawning is enabled.
			if (boss != null && !boss.exists) {
				spawnBoss();
			}
		}
	}
	
	/// <summary>
	/// This is left empty, so completing the kill-boss goal runs no base class handling here.
	/// </summary>
	override public void onGoalCompleted() {
	}
	
	private void spawnNukeTanks() {
		spawnNukeTanksTimer -= timeElapsed;
		
		if (spawnNukeTanksTimer > 0) return;
		// Tanks arrive every 3 to 5 seconds at random, rotating through the four edges the same
		// way subState does elsewhere.
		spawnNukeTanksTimer = randomRange(3.0f, 5.0f);

		int e = 100;
		NukeTank nuke;
		if (subState == 0) { 
			nuke = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
			nuke._x = randomRange(e, FlxG.height - e);
			nuke.y = -nuke.height;
			nuke.setVelocity(nuke.speed, 90);
		nuke.angle = nuke.getDirection();
		} else if (subState == 1) {
			nuke = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
			nuke._x = randomRange(e, FlxG.height - e);
			nuke.y = FlxG.height;
			nuke.setVelocity(nuke.speed, 270);
		nuke.angle = nuke.getDirection();
		} else if (subState == 2) {
			nuke = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
			nuke.x = -nuke.width;
			nuke._y = randomRange(e, FlxG.height - e);
			nuke.setVelocity(nuke.speed, 0);
		nuke.angle = nuke.getDirection();
		} else {
			nuke = level.spawnEnemy(typeof(NukeTank), false) as NukeTank;
			nuke.x = FlxG.height;
			nuke._y = randomRange(e, FlxG.height - e);
			nuke.setVelocity(nuke.speed, 180);
			nuke.angle = nuke.getDirection();
		}

		nuke.setVelocity(nuke.totalVelocity() * randomRange(0.8f, 1.4f), nuke.getDirection());
		// Each tank gets 4 health.
		nuke.setStartHealth(4);
		
		subState++;
		if (subState > 3) subState = 0;
	}
}
