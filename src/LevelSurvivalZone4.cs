/*
 * Runs the fourth-zone survival mode. Each call to setRandomLevel clears the waves and picks a
 * background, a counter set (1, 2 or 3) and a goal, then builds waves, enemy sets and enemy
 * factories whose numbers scale with survivalLevel. Every third level arms spawnBossFlag, and
 * update spawns a FinalEnemyBoss2 once spawnBossTimer passes 1.5, then keeps its heart
 * regenerating. While no boss is pending or present, update runs one hazard per set: Tesla towers
 * for set 1, ThunderPlanes for set 2 and allies walking in from an edge for set 3. The side field
 * is shared by the ally spawner and calculatePositionWhenSpawning, which places set-3 enemies and
 * small airplanes off screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelSurvivalZone4 : LevelSurvivalBase
{
	/// <summary>
	/// Holds the spawned boss until setRandomLevel clears it; while it is non-null, update skips
	/// the per-set hazards and calculateBossProgression can read boss damage.
	/// </summary>
	private FinalEnemyBoss2 bossGroup;

	private int bossCounter;

	private int spawnPeakCamerasCounter = 2;

	/// <summary>
	/// Set only in the set-2 branch of setRandomLevel and read only while set 2 is active, where it
	/// lets update call spawnNukePlanes.
	/// </summary>
	private bool spawnNukePlanesFlag;

	private static ChanceStruct<int> goals;

	private static ChanceStruct<int> backgroundsIndexes;

	/// <summary>
	/// Counts down from 0, so the first ThunderPlane appears on the first spawnNukePlanes call.
	/// </summary>
	private float spawnNukePlanesTimer;

	/// <summary>
	/// Counts up toward 2 in spawnTowers, at a rate set by how many towers are alive.
	/// </summary>
	protected float spawnTeslaTowerTimer;

	private float spawnCamerasTimer;

	private int cameraCounter;

	private static ChanceStruct<int> sides;

	/// <summary>
	/// Edge index 0-3 read by both spawnAlliasOnEdges and calculatePositionWhenSpawning; it starts
	/// at 0 and changes only when count passes 50.
	/// </summary>
	private int side;

	/// <summary>
	/// Cats saved since side was last redrawn.
	/// </summary>
	private int count;

	private float spawnAllyTimer;

	/// <summary>
	/// catsSaved as seen on the previous call, used to turn the running total into a per-call
	/// increase.
	/// </summary>
	private int lastCatsSaved;

	/// <summary>
	/// Soldier factory made for boss levels, kept so that the next setRandomLevel can pause it.
	/// </summary>
	private EnemyFactory eneAlienBossFactory;
	
	static LevelSurvivalZone4()
	{
		// The five goal types are listed once each, and the background pool holds only indexes
		// 0-7.
		List<int> list = new List<int>();
		list.Add(Level.GOAL_KILL_ALL);
		list.Add(Level.GOAL_SCORE);
		list.Add(Level.GOAL_DEFLECT_BULLETS);
		list.Add(Level.GOAL_SURVIVE_X_SECONDS);
		list.Add(Level.GOAL_KILL_WITH_PROPELLERS);
		goals = new ChanceStruct<int>(list, true);
		list = new List<int>();
		list.Add(0);
		list.Add(1);
		list.Add(2);
		list.Add(3);
		list.Add(4);
		list.Add(5);
		list.Add(6);
		list.Add(7);
		backgroundsIndexes = new ChanceStruct<int>(list, true);
		// Each side 0-3 is listed twice, so no edge appears in the side pool more often than
		// another.
		list = new List<int>();
		list.Add(0);
		list.Add(0);
		list.Add(1);
		list.Add(1);
		list.Add(2);
		list.Add(2);
		list.Add(3);
		list.Add(3);
		sides = new ChanceStruct<int>(list, false);
	}

	public override void Construct()
	{
		// nextLevelScore and the counter-set pool of 1, 2 and 3 are assigned before base.Construct
		// runs; bossIndex is assigned after it.
		Level.index = 0;
		nextLevelScore = 15000f;
		countersRandomSets = new ChanceStruct<int>(new List<int> { 1, 2, 3 }, true);
		base.Construct();
		bossIndex = 4;
	}

	protected override void calculateBossProgression()
	{
		// With a boss present and a kill-boss goal, progress is read straight from how much of the
		// boss is destroyed; every other case uses the base calculation.
		if (bossGroup != null && goalType == Level.GOAL_KILL_BOSS)
		{
			currentProgressOfGoal = bossDestroyedPercentage;
		}
		else
		{
			base.calculateBossProgression();
		}
	}

	public override void update()
	{
		base.update();
		// spawnBossFlag is cleared before the boss is created, so each raise of the flag yields
		// one boss.
		if (spawnBossFlag)
		{
			spawnBossTimer += timeElapsed;
			if (spawnBossTimer > 1.5f)
			{
				spawnBossFlag = false;
				isBossLevel = true;
				var spawnedBoss = level.spawnEnemy(typeof(FinalEnemyBoss2), false) as FinalEnemyBoss2;
				spawnedBoss._x = FlxG.center;
				// Centers the boss horizontally and puts it fully above the top edge, 100 units
				// past its own height.
				spawnedBoss.y = 0f - spawnedBoss.height - 100f;
				spawnedBoss.realBoss = true;
				spawnedBoss.isBoss = true;
				// The same object is stored as both boss and bossGroup; bossGroup is the one this
				// class checks for hazards and progression.
				boss = spawnedBoss;
				bossGroup = spawnedBoss;
				spawnedBoss.levelBoss2 = this;
				bossCounter++;
			}
		}
		// Hazards run only when no boss is pending or present, so boss levels get no towers,
		// planes or allies once the flag is set.
		if (!spawnBossFlag && bossGroup == null)
		{
			if (counterCurrentSet == 1)
			{
				spawnTowers();
			}
			else if (counterCurrentSet == 2)
			{
				if (spawnNukePlanesFlag)
				{
					spawnNukePlanes();
				}
			}
			else if (counterCurrentSet == 3)
			{
				spawnAlliasOnEdges();
			}
		}
		// Regeneration is set again on every update while both the boss and its heart exist.
		if (bossGroup != null && bossGroup.exists && bossGroup.heart != null && bossGroup.heart.exists)
		{
			bossGroup.heart.regenerates = true;
		}
	}

	private void spawnNukePlanes()
	{
		// After each plane the timer is reloaded with a value from 6 to 10, so planes come at
		// random intervals in that range.
		spawnNukePlanesTimer -= timeElapsed;
		if (spawnNukePlanesTimer < 0f)
		{
			spawnNukePlanesTimer = randomRange(6f, 10f);
			Enemy thunderPlane = level.spawnEnemy(typeof(ThunderPlane), true);
		}
	}

	private void spawnTowers()
	{
		if (!isSpawningEnabled)
		{
			return;
		}
		if (!game.levelStarted || levelCompleted)
		{
			return;
		}
		int livingTowersCount = 0;
		for (int i = 0; i < game.teslaTowers.members.Count; i++)
		{
			TeslaTower tower = game.teslaTowers.members[i];
			if (tower != null && tower.exists)
			{
				livingTowersCount++;
			}
		}
		// The fewer towers alive, the faster the timer fills. Reaching 2 takes about 0.67 of
		// accumulated timeElapsed with none alive, 1 with one and 2 with two. With three or more
		// alive it stops rising, so a new tower comes only after one is gone.
		if (livingTowersCount == 0)
		{
			spawnTeslaTowerTimer += 3f * timeElapsed;
		}
		else if (livingTowersCount == 1)
		{
			spawnTeslaTowerTimer += 2f * timeElapsed;
		}
		else if (livingTowersCount == 2)
		{
			spawnTeslaTowerTimer += 1f * timeElapsed;
		}
		if (spawnTeslaTowerTimer >= 2f)
		{
			spawnTeslaTowerTimer = 0f;
			TeslaTower firstTower = null;
			// The loop runs once, so each fill of the timer adds exactly one tower.
			for (int j = 0; j < 1; j++)
			{
				TeslaTower newTower = level.spawnEnemy(typeof(TeslaTower), true) as TeslaTower;
				if (j == 0)
				{
					firstTower = newTower;
				}
				float angle = UMath.random(360f);
				// With the loop running once, firstTower is the tower itself, so the 20-unit
				// random offset is applied relative to its own spawn point.
				newTower._x = firstTower._x + lengthdir_x(20f, angle);
				newTower._y = firstTower._y + lengthdir_y(20f, angle);
			}
		}
	}

	private void spawnAlliasOnEdges()
	{
		// If catsSaved drops below the last value, as after a reset, the new value itself is
		// added. Example: last 10 and now 14 adds 4; last 14 and now 2 adds 2.
		if (catsSaved > lastCatsSaved)
		{
			count += catsSaved - lastCatsSaved;
		}
		else if (catsSaved < lastCatsSaved)
		{
			count += catsSaved;
		}
		lastCatsSaved = catsSaved;
		int numberOfAllies = game.basicAllias.countLiving();
		// The ally timer fills at twice timeElapsed only while fewer than 15 allies are alive; at
		// 15 or more it holds its value.
		if (numberOfAllies < 15)
		{
			spawnAllyTimer += 2.0f * timeElapsed;
		}
		// 0.03 is subtracted only once, so at most one ally spawns per call and any surplus
		// carries over. With timeElapsed 0.02 the timer gains 0.04 per call, which gives about one
		// ally per call.
		if (spawnAllyTimer > 0.03f)
		{
			spawnAllyTimer -= 0.03f;
			float edgeInset = 140f;
			float targetInset = 40f;
			// A recycled ally is constructed only if it never was, then reset for reuse.
			Ally ally = game.basicAllias.recycleFromThis(0);
			if (!ally._constructed)
			{
				ally.Construct();
			}
			ally.reset();
			ally.isSwimmer = false;
			ally.haveSwimoutTarget = false;
			// Each side starts the ally just outside one edge and sends it straight to a point 40
			// units inside that edge: 0 from below the bottom, 1 from above the top, 2 from the
			// left, 3 from the right.
			if (side == 0)
			{
				// The range uses FlxG.height for the x span as well, so spawning assumes a square
				// play area; with edgeInset = 140, positions stay 140 units inside each edge.
				ally._x = randomRange(edgeInset, FlxG.height - edgeInset);
				ally._y = FlxG.height + ally.height;
				ally.targetX = ally._x;
				ally.targetY = FlxG.height - targetInset;
			}
			else if (side == 1)
			{
				ally._x = randomRange(edgeInset, FlxG.height - edgeInset);
				ally._y = 0f - ally.height;
				ally.targetX = ally._x;
				ally.targetY = targetInset;
			}
			else if (side == 2)
			{
				ally._x = 0f - ally.width;
				ally._y = randomRange(edgeInset, FlxG.height - edgeInset);
				ally.targetX = targetInset;
				ally.targetY = ally._y;
			}
			else if (side == 3)
			{
				ally._x = FlxG.height + ally.width;
				ally._y = randomRange(edgeInset, FlxG.height - edgeInset);
				ally.targetX = FlxG.height - targetInset;
				ally.targetY = ally._y;
			}
			// Once more than 50 cats are saved on one side, a new side is drawn and the tally
			// restarts; the draw can return the same side.
			if (count > 50)
			{
				side = sides.getRndElement(true, false);
				count = 0;
			}
		}
	}

	/// <summary>
	/// Serves as the placement callback of the set-3 plane factory and is also called by
	/// spawnEnemyFinal in set 3. It puts the enemy at a random point from 0 to FlxG.height along
	/// one edge, 40 to 80 units outside it. For the same side value, enemies and allies use
	/// different edges: side 0 puts enemies above the top, while allies come up from the bottom.
	/// </summary>
	public void calculatePositionWhenSpawning(Enemy ene)
	{
		if (side == 0)
		{
			ene._x = randomRange(0f, FlxG.height);
			ene._y = randomRange(-40f, -80f);
		}
		else if (side == 1)
		{
			ene._x = randomRange(0f, FlxG.height);
			ene._y = randomRange(FlxG.height + 40f, FlxG.height + 80f);
		}
		else if (side == 3)
		{
			ene._x = randomRange(-40f, -80f);
			ene._y = randomRange(0f, FlxG.height);
		}
		else if (side == 2)
		{
			ene._x = randomRange(FlxG.height + 40f, FlxG.height + 80f);
			ene._y = randomRange(0f, FlxG.height);
		}
	}

	protected override void spawnEnemyFinal(Type enemyType2)
	{
		// In set 3 the enemy is spawned and then moved off the current edge, in place of the base
		// placement.
		if (counterCurrentSet == 3)
		{
			Enemy ene = spawnEnemy(enemyType2, true);
			calculatePositionWhenSpawning(ene);
		}
		else
		{
			base.spawnEnemyFinal(enemyType2);
		}
	}

	protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		// Set 1 raises both wave spawn speeds by 10% and leaves the -1 default as it is. Example:
		// start 2 and end 1.6 become 2.2 and 1.76.
		if (counterCurrentSet == 1)
		{
			if (endSpawnSpeed != -1f)
			{
				endSpawnSpeed *= 1.1f;
			}
			base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed * 1.1f, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
		}
		else
		{
			base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
		}
	}

	protected override void setRandomLevel()
	{
		// Boss levels are those where survivalLevel % 3 == 2, that is 2, 5, 8 and so on.
		clearWaves();
		if (survivalLevel % 3 == 2)
		{
			spawnBossFlag = true;
		}
		else
		{
			spawnBossFlag = false;
		}
		int backgroundIndex = backgroundsIndexes.getRndElement(true, false);
		setBackgroundByIndex(backgroundIndex);
		setWaterZones(backgroundIndex);
		setWeather();
		counterCurrentSet = countersRandomSets.getRndElement(true, false);
		currentSpawnCountType = SpawnCountType.NORMAL;
		// difficultyStep is the difficulty step: 3 at levels 0-2, 4 at levels 3-5, and so on; for
		// example KILL_ALL at level 6 needs 5 * 6 = 30 kills.
		int difficultyStep = 3 + survivalLevel / 3;
		// Base goal amounts: kill-all is 6 per step (18 at step 3), propeller kills 3 per step,
		// deflected bullets 15 per step, score a fixed 10000, and survive passes 0.
		int goal = goals.getRndElement(true, false);
		if (goal == Level.GOAL_KILL_ALL)
		{
			setupAddGoal(Level.GOAL_KILL_ALL, (float)difficultyStep * 6f);
		}
		else if (goal == Level.GOAL_KILL_WITH_PROPELLERS)
		{
			setupAddGoal(Level.GOAL_KILL_WITH_PROPELLERS, (float)difficultyStep * 3f);
		}
		else if (goal == Level.GOAL_DEFLECT_BULLETS)
		{
			setupAddGoal(Level.GOAL_DEFLECT_BULLETS, (float)difficultyStep * 15f);
		}
		else if (goal == Level.GOAL_SCORE)
		{
			setupAddGoal(Level.GOAL_SCORE, 10000f);
		}
		else if (goal == Level.GOAL_SURVIVE_X_SECONDS)
		{
			setupAddGoal(Level.GOAL_SURVIVE_X_SECONDS, 0f);
		}
		// Boss and tower state from the previous level is reset before the branches below set it
		// again.
		bossGroup = null;
		boss = null;
		bossGroup = null;
		isBossLevel = false;
		isTowersDestroyingLevel = false;
		goalDestroyTowers = false;
		killingTowersOnlyCounts = false;
		// The previous boss-level soldier factory is paused and released, so it no longer spawns
		// into the new level.
		if (eneAlienBossFactory != null)
		{
			eneAlienBossFactory.pauseSpawning = true;
			eneAlienBossFactory = null;
		}
		// Boss levels use a fixed wave list and an endless soldier factory, and the set-specific
		// branches are skipped. addWave still applies the set-1 speedup if set 1 was drawn.
		if (spawnBossFlag)
		{
			addWave(3f, 1f, 1f, 1.6f);
			addPeakWave(3, 1, 2f, 0.5f, true);
			addWave(5f, 2f, 0.6f, 0.9f);
			addWave(3f, 3f, 1.5f, -1f);
			addWave(6f, 2f, 0.7f, 1f);
			addPeakWave(3, 1, 2f, 0.5f, false);
			addWave(3f, 3f, 2f, -1f);
			addWave(7f, 2f, 0.9f, 1.2f);
			addWave(3f, 3f, 2f, -1f);
			eneAlienBossFactory = FlxNew.Create<EnemyFactory>(false);
			eneAlienBossFactory.Construct(typeof(SoldierAlien), 36, 0.02f, true, false, 20f, null, -1000f, null);
			eneAlienBossFactory.setupInfiniteSpawn(4f);
			enemyFactories.Add(eneAlienBossFactory);
		}
		else if (counterCurrentSet == 1)
		{
			addWave(3f, 3f, 2f, -1f);
			addWave(3f, 1f, 1f, 1.6f);
			addPeakWave(2, 1, 2f, 0.5f, false);
			addWave(3f, 2f, 0.6f, 0.9f);
			addWave(3f, 3f, 1.5f, -1f);
			addWave(3f, 2f, 0.7f, 1f);
			addPeakWave(3, 1, 2f, 0.5f, false);
			addWave(3f, 3f, 2f, -1f);
			nukeTankHealthMulti = 0.05f;
			setStartLevelSpawningSpeed(0.4f);
			// Set 1 turns propeller and deflect goals into a survive goal.
			if (goal == Level.GOAL_KILL_WITH_PROPELLERS || goal == Level.GOAL_DEFLECT_BULLETS)
			{
				levelSpawnSpeedMulti += 1.5f;
				goal = Level.GOAL_SURVIVE_X_SECONDS;
				setupAddGoal(Level.GOAL_SURVIVE_X_SECONDS, 0f);
			}
			// Half of set-1 levels become tower levels where only tower kills count. In 30% of
			// those, using overdrive resets progress, and minus half of goalCondition is passed to
			// setupAddGoal, for example -15 for a condition of 30.
			if (UMath.random() > 0.5f)
			{
				isTowersDestroyingLevel = true;
				goalDestroyTowers = true;
				killingTowersOnlyCounts = true;
				setupAddGoal(Level.GOAL_KILL_ALL, 0f);
				if (UMath.random() > 0.7f)
				{
					resetProgressWhenUseOverdrive = true;
					setupAddGoal(goal, (0f - goalCondition) * 0.5f);
				}
			}
			// The not-shooting reset is tried only when the overdrive reset is off. It has a 30%
			// chance and passes minus 40% of goalCondition.
			if (UMath.random() > 0.7f && !resetProgressWhenUseOverdrive)
			{
				setupAddGoal(goal, (0f - goalCondition) * 0.4f);
				resetProgressWhenNotShooting = true;
			}
			var nukeFactory = FlxNew.Create<EnemyFactory>(false);
			nukeFactory.Construct(typeof(NukeTank), 1, 0.3f, false, false, 20f, null, -1000f, null);
			nukeFactory.setupInfiniteSpawn(2f);
			enemyFactories.Add(nukeFactory);
			addEnemySet(new List<object>
			{
				typeof(EnemyBoss2Ext),
				typeof(NukeTank),
				typeof(EnemyBoss2Ext),
				typeof(EnemyBoss2Ext)
			});
			addEnemySet(new List<object>
			{
				typeof(EnemyBoss2Ext),
				typeof(EnemyBoss2Ext)
			});
			addEnemySet(new List<object>
			{
				typeof(NukeTank),
				typeof(NukeTank)
			});
			// This overwrites the += 1.5 applied above for converted goals; at difficultyStep = 4
			// the spawn multiplier is 0.4 + 1.2 = 1.6.
			levelSpawnSpeedMulti = startLevelSpawnSpeed + (float)difficultyStep * 0.3f;
			// Each difficulty step shortens the nuke tank delay by 6%; at difficultyStep = 4 it is
			// 0.94^4 ≈ 0.78 of the start delay.
			nukeFactory.infiniteFactoryDelay = nukeFactory.startInfiniteFactoryDelay * UMath.pow(0.94f, difficultyStep);
		}
		else if (counterCurrentSet == 2)
		{
			addEnemySet(new List<object>
			{
				typeof(EnemyBoss2ExtRandom),
				typeof(EnemyBoss2ExtRandom),
				typeof(EnemyBoss2ExtRandom)
			});
			addEnemySet(new List<object>
			{
				typeof(EnemyBoss2ExtRandom),
				typeof(EnemyBoss2ExtRandom),
				typeof(EnemyBoss2ExtRandom)
			});
			addWave(3f, 1f, 1f, 1.6f);
			addPeakWave(3, 1, 2f, 0.5f, true);
			addWave(5f, 2f, 0.6f, 0.9f);
			addWave(3f, 3f, 1.5f, -1f);
			addWave(6f, 2f, 0.7f, 1f);
			addPeakWave(3, 1, 2f, 0.5f, false);
			addWave(3f, 3f, 2f, -1f);
			addWave(7f, 2f, 0.9f, 1.2f);
			addWave(3f, 3f, 2f, -1f);
			spawnNukePlanesFlag = true;
			// Survive goals in set 2 get three extra steps. At level 3 the step becomes 7, giving
			// a spawn multiplier of 1 + 3.5 = 4.5 from a start speed of 1 and a shoot multiplier
			// of 1.7.
			if (goal == Level.GOAL_SURVIVE_X_SECONDS)
			{
				difficultyStep += 3;
			}
			setStartLevelSpawningSpeed(1f);
			levelSpawnSpeedMulti = startLevelSpawnSpeed + (float)difficultyStep * 0.5f;
			speedMulti = startSpeedMulti + (float)difficultyStep * 0.01f;
			shootSpeedMulti = 1f + (float)difficultyStep * 0.1f;
			var soldierFactory = FlxNew.Create<EnemyFactory>(false);
			soldierFactory.Construct(typeof(SoldierAlien), 36, 0.02f, true, false, 20f, null, -1000f, null);
			soldierFactory.setupInfiniteSpawn(4f);
			enemyFactories.Add(soldierFactory);
			// Above level 10 the soldier factory spawns 60 enemies instead of 36.
			if (survivalLevel > 10)
			{
				soldierFactory.numberOfEnemiesToSpawn = 60;
			}
		}
		else if (counterCurrentSet == 3)
		{
			// Set 3 switches to background index 1 and its water zones, whatever index was drawn
			// above.
			backgroundIndex = 1;
			setBackgroundByIndex(backgroundIndex);
			setWaterZones(backgroundIndex);
			addEnemySet(new List<object>
			{
				typeof(EnemyBoss2ExtRandom)
			});
			// Before level 9, set 3 opens with two extra waves and a larger peak wave.
			if (survivalLevel < 9)
			{
				addWave(3f, 1f, 1f, 1.6f);
				addWave(5f, 2f, 0.6f, 0.9f);
				addPeakWave(4, 6, 2f, 0.5f, true);
			}
			addWave(3f, 3f, 1.5f, -1f);
			addWave(6f, 2f, 0.7f, 1f);
			addWave(3f, 3f, 2f, -1f);
			addPeakWave(4, 1, 8f, 0.5f, false);
			addWave(7f, 2f, 0.9f, 1.2f);
			addWave(3f, 3f, 2f, -1f);
			var planeFactory = FlxNew.Create<EnemyFactory>(false);
			// Small airplanes use calculatePositionWhenSpawning as their placement callback, so
			// they follow the current side; the factory repeats with a delay of 7.
			planeFactory.Construct(typeof(AirplaneSmall), 3, 0.2f, true, false, 20f, null, -1000f, calculatePositionWhenSpawning);
			planeFactory.infinite = true;
			planeFactory.infiniteFactoryDelay = 7f;
			enemyFactories.Add(planeFactory);
			// Example: at step 5 the multiplier is 2.5 + 1.15 = 3.65.
			levelSpawnSpeedMulti = 2.5f + 0.23f * difficultyStep;
			speedMulti = startSpeedMulti + 0.01f * difficultyStep;
			// Propeller and deflect goals always become the cat-saving goal of 100 here; any other
			// goal does so 30% of the time.
			if (UMath.random() > 0.7f || goal == Level.GOAL_DEFLECT_BULLETS || goal == Level.GOAL_KILL_WITH_PROPELLERS)
			{
				setupAddGoal(Level.GOAL_SAVE_PUSSIES, 100f);
				goal = Level.GOAL_SAVE_PUSSIES;
			}
			// KILL_ALL keeps a fixed goal of 10 here, no longer scaling with difficultyStep.
			if (goal == Level.GOAL_KILL_ALL)
			{
				setGoal(Level.GOAL_KILL_ALL, 10f);
				goal = Level.GOAL_KILL_ALL;
			}
			else if (goal == Level.GOAL_KILL_WITH_PROPELLERS)
			{
				setGoal(Level.GOAL_KILL_WITH_PROPELLERS, 6f);
				goal = Level.GOAL_KILL_WITH_PROPELLERS;
			}
			else if (goal == Level.GOAL_SCORE)
			{
				// A further 15000 is passed to setupAddGoal, after the 10000 given earlier.
				setupAddGoal(Level.GOAL_SCORE, 15000f);
			}
			if (UMath.random() > 0.85f)
			{
				resetProgressWhenNotShooting = true;
			}
		}
		else
		{
			// This branch builds a kill-all level with an endless Soldier factory. Normal mode
			// mixes in AirPlaneAvoidsWhenNear, while hard mode uses plain AirPlane.
			setupAddGoal(Level.GOAL_KILL_ALL, 0f);
			setupAddEnemyFactory(typeof(Soldier), 24, 0.02f, true, false, 50f, null, -1000f).setupInfiniteSpawn(3f);
			if (!Level.isHardMode)
			{
				addEnemySet(new List<object>
				{
					typeof(AirPlaneAvoidsWhenNear),
					typeof(BasicTank)
				});
				addEnemySet(new List<object>
				{
					typeof(AirPlaneAvoidsWhenNear),
					typeof(AirPlane)
				});
				addEnemySet(new List<object>
				{
					typeof(BasicTank),
					typeof(BasicTank),
					typeof(AirPlaneAvoidsWhenNear)
				});
				addEnemySet(new List<object>
				{
					typeof(BasicTank),
					typeof(BasicTank),
					typeof(AirPlaneAvoidsWhenNear)
				});
				addEnemySet(new List<object>
				{
					typeof(AirPlaneAvoidsWhenNear),
					typeof(BasicTank)
				});
				addEnemySet(new List<object>
				{
					typeof(BasicTank),
					typeof(BasicTank),
					typeof(AirPlane),
					typeof(AirPlaneAvoidsWhenNear)
				});
			}
			else
			{
				addEnemySet(new List<object>
				{
					typeof(AirPlane),
					typeof(BasicTank)
				});
				addEnemySet(new List<object>
				{
					typeof(AirPlane),
					typeof(AirPlane)
				});
				addEnemySet(new List<object>
				{
					typeof(BasicTank),
					typeof(BasicTank),
					typeof(AirPlane)
				});
				addEnemySet(new List<object>
				{
					typeof(BasicTank),
					typeof(BasicTank),
					typeof(AirPlane)
				});
				addEnemySet(new List<object>
				{
					typeof(AirPlane),
					typeof(BasicTank)
				});
				addEnemySet(new List<object>
				{
					typeof(BasicTank),
					typeof(BasicTank),
					typeof(AirPlane),
					typeof(AirPlane)
				});
			}
		}
		// Survive goals get a 70% chance of 25% more spawn speed, for example 1.6 becoming 2.0,
		// with -6 passed to setupAddGoal.
		if (goal == Level.GOAL_SURVIVE_X_SECONDS && UMath.random() > 0.3f)
		{
			levelSpawnSpeedMulti = levelSpawnSpeedMulti + levelSpawnSpeedMulti * 0.25f;
			setupAddGoal(Level.GOAL_SURVIVE_X_SECONDS, -6f);
		}
		if (spawnBossFlag)
		{
			// The chance of a kill-boss goal grows with difficulty: 40% at difficultyStep = 3, and
			// certain once difficultyStep reaches 15 (level 36 and up).
			if (UMath.random() > 0.75f - (float)difficultyStep * 0.05f)
			{
				setGoal(Level.GOAL_KILL_BOSS, 1f);
				goal = Level.GOAL_KILL_BOSS;
			}
			// On boss levels, score and kill-boss goals clear every other goal condition.
			if (goal == Level.GOAL_SCORE || goal == Level.GOAL_KILL_BOSS)
			{
				resetAllGoalConditions();
			}
		}
	}

	private void setWaterZones(int backgroundIndex)
	{
		switch (backgroundIndex)
		{
		case 0:
			break;
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			break;
		case 5:
			break;
		case 6:
			break;
		case 7:
			break;
		case 8:
			break;
		case 9:
			break;
		}
	}

	private void setBackgroundByIndex(int backgroundIndex)
	{
		// Indexes 0-8 each add a background with its water layer; index 9 passes null for the
		// water.
		switch (backgroundIndex)
		{
		case 0:
			addBackground(Data.instance.survivalWorld4Background1, Data.instance.survivalWorld4Background1Water);
			break;
		case 1:
			addBackground(Data.instance.survivalWorld4Background2, Data.instance.survivalWorld4Background2Water);
			break;
		case 2:
			addBackground(Data.instance.survivalWorld4Background3, Data.instance.survivalWorld4Background3Water);
			break;
		case 3:
			addBackground(Data.instance.survivalWorld4Background4, Data.instance.survivalWorld4Background4Water);
			break;
		case 4:
			addBackground(Data.instance.survivalWorld4Background5, Data.instance.survivalWorld4Background5Water);
			break;
		case 5:
			addBackground(Data.instance.survivalWorld4Background6, Data.instance.survivalWorld4Background6Water);
			break;
		case 6:
			addBackground(Data.instance.survivalWorld4Background7, Data.instance.survivalWorld4Background7Water);
			break;
		case 7:
			addBackground(Data.instance.survivalWorld4Background8, Data.instance.survivalWorld4Background8Water);
			break;
		case 8:
			addBackground(Data.instance.survivalWorld4Background9, Data.instance.survivalWorld4Background9Water);
			break;
		case 9:
			addBackground(Data.instance.survivalWorld4Background10, null);
			break;
		}
	}
}
