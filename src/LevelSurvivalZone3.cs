/*
 * Runs one survival level as a series of rounds: setRandomLevel picks a round type from 1 to 5
 * (counterCurrentSet) and a goal, then builds that round's background, water zones, waves, enemy
 * sets and factories, scaled by a difficultyStep taken from survivalLevel. update runs every frame
 * on top of the base logic and adds spawning that depends on the round type: poison nuke tank
 * bursts in type 3, basic tank convoys in type 4, swimming allies in type 5, and big airships on
 * boss rounds. spawnEnemyFinal turns single spawns in type 3 into formations, and addWave speeds
 * up waves in type 4. Both read counterCurrentSet, so setRandomLevel must assign it before adding
 * waves. Counters such as bossCounter, chinookCounter and tankNumberCounter live on the instance
 * and make groups larger over time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelSurvivalZone3 : LevelSurvivalBase
{
	/// <summary>
	/// Number of bosses spawned so far. It sets how many extra airships join each boss, and the
	/// update conditions use it to decide which boss rounds also run nuke tank or basic tank
	/// spawning.
	/// </summary>
	private int bossCounter;

	/// <summary>
	/// Goal types that setRandomLevel draws from at the start of each round.
	/// </summary>
	private static ChanceStruct<int> goals;

	/// <summary>
	/// Background indexes 0 to 7, drawn for round types 2 and 3. Type 1 uses 0, type 4 picks from 6
	/// to 8, and type 5 uses 8.
	/// </summary>
	private static ChanceStruct<int> backgroundsIndexes;

	private static ChanceStruct<int> resetConditionChance;

	private int lastBackgroundIndex;

	private float spawnAllyTimer;

	/// <summary>
	/// Edges that swimming allies enter from in round type 5, with each edge listed twice: 0
	/// bottom, 1 top, 2 left, 3 right, matching the placement in spawnAllias.
	/// </summary>
	private static ChanceStruct<int> allySides;

	/// <summary>
	/// Current entry edge for allies. It starts at 0, the bottom edge, and changes only after more
	/// than 50 allies are counted.
	/// </summary>
	private int allySide;

	/// <summary>
	/// Running count of cats saved since the last edge change. spawnAllias draws a new edge once it
	/// passes 50.
	/// </summary>
	private int allyCount;

	/// <summary>
	/// catsSaved as seen on the previous spawnAllias call, used to turn the running total into
	/// per-call increments.
	/// </summary>
	private int lastCatsSaved;

	/// <summary>
	/// Countdown to the next nuke tank burst. It starts at 0, so the first call to spawnNukeTanks
	/// while spawning is enabled bursts at once.
	/// </summary>
	private float spawnCamerasTimer;

	/// <summary>
	/// Counts bursts down from 4. When it reaches 0, that burst is a larger peak burst and the
	/// count restarts.
	/// </summary>
	private int spawnPeakCamerasCounter;

	/// <summary>
	/// Rate at which spawnCamerasTimer drains. The constructor sets it to 0.3, and round type 3
	/// setup lowers it to 0.05. No other line in this class assigns it.
	/// </summary>
	private float nukeTankSpawnSpeed;

	/// <summary>
	/// Number of basic tank convoys sent. It indexes the size table in spawnBasicTanks, and round
	/// type 4 setup restarts it from difficultyStep.
	/// </summary>
	private int tankNumberCounter;

	/// <summary>
	/// Per-instance edge table for basic tank convoys: two 0s (top) and two 1s (bottom).
	/// </summary>
	private ChanceStruct<int> sides;

	/// <summary>
	/// Set by round type 4 setup. The round type 4 branch of update spawns basic tanks only while
	/// this flag or spawnBossFlag is true.
	/// </summary>
	private bool spawningBasicTanks;

	/// <summary>
	/// Countdown in time units to the next basic tank convoy, reloaded to 4 after each convoy.
	/// </summary>
	private float spawnTanksTimer;

	private int skipAvoidMiniGameCounter;

	/// <summary>
	/// Raises Chinook group sizes in round type 3, adding one Chinook for every 4 points. It grows
	/// by one on every type 3 spawn.
	/// </summary>
	private int chinookCounter;

	/// <summary>
	/// Base Chinook group size before chinookCounter is added: 3, 3, 4, 5 or 6.
	/// </summary>
	private static ChanceStruct<int> chinookCounterChance;

	/// <summary>
	/// Builds the shared draw tables once for the type. The entries of each list are the values a
	/// draw can return, and the same value may appear more than once.
	/// </summary>
	static LevelSurvivalZone3()
	{
		List<int> values = new List<int>();
		values.Add(Level.GOAL_SAVE_PUSSIES);
		values.Add(Level.GOAL_KILL_ALL);
		values.Add(Level.GOAL_SCORE);
		values.Add(Level.GOAL_SURVIVE_X_SECONDS);
		values.Add(Level.GOAL_KILL_WITH_PROPELLERS);
		LevelSurvivalZone3.goals = new ChanceStruct<int>(values, true);
		values = new List<int>();
		values.Add(0);
		values.Add(1);
		values.Add(2);
		values.Add(3);
		values.Add(4);
		values.Add(5);
		values.Add(6);
		values.Add(7);
		LevelSurvivalZone3.backgroundsIndexes = new ChanceStruct<int>(values, true);
		values = new List<int>();
		values.Add(0);
		values.Add(0);
		values.Add(0);
		values.Add(0);
		values.Add(1);
		LevelSurvivalZone3.resetConditionChance = new ChanceStruct<int>(values, true);
		values = new List<int>();
        values.Add(0);
	    values.Add(0);
	    values.Add(1);
	    values.Add(1);
	    values.Add(2);
	    values.Add(2);
	    values.Add(3);
	    values.Add(3);

		LevelSurvivalZone3.allySides = new ChanceStruct<int>(values, false);
		values = new List<int>();
		values.Add(3);
		values.Add(3);
		values.Add(4);
		values.Add(5);
		values.Add(6);
		LevelSurvivalZone3.chinookCounterChance = new ChanceStruct<int>(values, true);
	}

	/// <summary>
	/// Sets per-instance starting values. sides is built here rather than statically, so each level
	/// instance owns its table.
	/// </summary>
	public LevelSurvivalZone3()
	{
		lastBackgroundIndex = -1;
		spawnPeakCamerasCounter = 4;
		nukeTankSpawnSpeed = 0.3f;
		List<int> values = new List<int>();
		values.Add(0);
		values.Add(0);
		values.Add(1);
		values.Add(1);
		sides = new ChanceStruct<int>(values, true);
		spawnTanksTimer = 4f;
		skipAvoidMiniGameCounter = 4;
	}

	/// <summary>
	/// Fixes the round type pool to 1 through 5, the base score step to 15000 and the boss index,
	/// then calls base.Construct.
	/// </summary>
	public override void Construct()
	{
		Level.index = 0;
		countersRandomSets = new ChanceStruct<int>(new List<int> { 1, 2, 3, 4, 5}, true);
		nextLevelScore = 15000f;
		bossIndex = 2;
		base.Construct();
	}

	/// <summary>
	/// Runs the base frame logic first, then adds spawning for the current round. Inside each
	/// condition, &amp;&amp; binds tighter than ||.
	/// </summary>
	public override void update()
	{
		base.update();
		if (spawnBossFlag)
		{
			// The boss appears once spawnBossTimer passes 1.5. The flag is cleared on spawn, so
			// this block spawns one boss per set flag.
			spawnBossTimer += timeElapsed;
			if (spawnBossTimer > 1.5f)
			{
				spawnBossFlag = false;
				boss = spawnEnemy(typeof(ZepelinBig), false);
				(boss as ZepelinBig).difficulty = 0f;
				(boss as ZepelinBig).setStartHealth(60f);
				// Extra airships grow with every second boss: bossCounter 0 or 1 gives none, 2 or
				// 3 gives one, 4 gives two. Each extra gets 90 / bossCounter health, for example
				// 45 at bossCounter 2. The loop never runs while bossCounter is 0, so that
				// division never sees zero.
				int extraAirshipCount = bossCounter / 2;
				for (int i = 0; i < extraAirshipCount; i++)
				{
					Enemy enemy = spawnEnemy(typeof(ZepelinBig), false);
					(enemy as ZepelinBig).difficulty = 0f;
					(enemy as ZepelinBig).setStartHealth(90f / (float)bossCounter);
				}
				bossCounter++;
			}
		}
		// Nuke tank bursts run in round type 3 without a boss. They also run in any round type
		// during the second boss's wait (bossCounter 1) before it spawns.
		if (counterCurrentSet == 3 && !spawnBossFlag || spawnBossFlag && bossCounter == 1)
		{
			spawnNukeTanks();
		}
		// Basic tank convoys run in round type 4 without a boss, or in any round type during the
		// fourth boss's wait (bossCounter 3).
		if (counterCurrentSet == 4 && !spawnBossFlag || spawnBossFlag && bossCounter == 3)
		{
			if (spawningBasicTanks || spawnBossFlag)
			{
				spawnBasicTanks();
			}
		}
		// Swimming allies stream in only during round type 5.
		if (counterCurrentSet == 5)
		{
			spawnAllias();
		}
	}

	/// <summary>
	/// Spawns at most one swimming ally per call. The ally enters from the current edge, swims to a
	/// point inside the arena, and the edge changes after enough cats are saved.
	/// </summary>
	public void spawnAllias()
	{
		// catsSaved is read as a running total. A rise from 10 to 13 adds 3. A drop, as from 13 to
		// 2, is treated as a restart and adds the new value, 2.
		if (catsSaved > lastCatsSaved)
		{
			allyCount += catsSaved - lastCatsSaved;
		}
		else if (catsSaved < lastCatsSaved)
		{
			allyCount += catsSaved;
		}
		lastCatsSaved = catsSaved;
		// Time builds at twice the elapsed rate, but only while fewer than 30 allies live, so
		// spawning stops building up at 30.
		if (game.basicAllias.countLiving() < 30)
		{
			spawnAllyTimer += 2f * timeElapsed;
		}
		// Each call spends one 0.03 slice and spawns one ally. Any surplus carries over to later
		// calls.
		if (spawnAllyTimer > 0.03f)
		{
			spawnAllyTimer -= 0.03f;
			// Allies enter at least 140 from either end of their edge and swim to a point 80
			// inside it.
			float edgeMargin = 140f;
			float targetInset = 80f;
			// Reuses a pooled ally. Construct runs only while _constructed is false, but reset
			// runs on every reuse.
			Ally ally = game.basicAllias.recycleFromThis(0);
			if (!ally._constructed)
			{
				ally.Construct();
			}
			ally.reset();
			ally.isSwimmer = true;
			ally.haveSwimoutTarget = true;
			// Each edge starts the ally one ally size beyond the arena and sets a target on the
			// same line, 80 inside. The x ranges and the right edge are measured with FlxG.height.
			if (allySide == 0)
			{
				ally._x = randomRange(edgeMargin, FlxG.height - edgeMargin);
				ally._y = FlxG.height + ally.height;
				ally.targetX = ally._x;
				ally.targetY = FlxG.height - targetInset;
			}
			else if (allySide == 1)
			{
				ally._x = randomRange(edgeMargin, FlxG.height - edgeMargin);
				ally._y = -ally.height;
				ally.targetX = ally._x;
				ally.targetY = targetInset;
			}
			else if (allySide == 2)
			{
				ally._x = -ally.width;
				ally._y = randomRange(edgeMargin, FlxG.height - edgeMargin);
				ally.targetX = targetInset;
				ally.targetY = ally._y;
			}
			else if (allySide == 3)
			{
				ally._x = FlxG.height + ally.width;
				ally._y = randomRange(edgeMargin, FlxG.height - edgeMargin);
				ally.targetX = FlxG.height - targetInset;
				ally.targetY = ally._y;
			}
			// After more than 50 allies are counted, a new edge is drawn from allySides and the
			// count restarts from 0.
			if (allyCount > 50)
			{
				allySide = allySides.getRndElement(true, false);
				allyCount = 0;
			}
		}
	}

	/// <summary>
	/// Spawns poison nuke tanks in timed bursts while spawning is enabled, with every fourth burst
	/// larger.
	/// </summary>
	private void spawnNukeTanks()
	{
		if (isSpawningEnabled)
		{
			// A reload of 5.4 lasts 18 time units at rate 0.3, and 108 at round type 3's rate of
			// 0.05.
			spawnCamerasTimer -= nukeTankSpawnSpeed * timeElapsed;
			if (spawnCamerasTimer < 0f)
			{
				// The reload shrinks as the goal nears completion. Progress 0 gives 6 * 0.9 = 5.4,
				// and progress 0.9 or more gives 6 * 0.45 = 2.7.
				spawnCamerasTimer = 6f * scaleclamp(getGoalProgress(), 0f, 0.9f, 0.9f, 0.45f);
				spawnPeakCamerasCounter--;
				int tankCount = 2;
				bool isPeakBurst = false;
				float num2 = FlxG.height * 0.64f;
				// The fourth burst of each cycle spawns 4 tanks instead of 2 and waits 8 before
				// the next burst.
				if (spawnPeakCamerasCounter == 0)
				{
					spawnPeakCamerasCounter = 4;
					spawnCamerasTimer = 8f;
					tankCount = 4;
					num2 = FlxG.center;
					isPeakBurst = true;
				}
				float initAngle = UMath.random() * 360f;
                for (int i = 0; i < tankCount; i++)
				{
					// Each tank is spawned through level.spawnEnemy and has its difficulty set to
					// 0.
					PoisonNukeTank poisonNukeTank = level.spawnEnemy(typeof(PoisonNukeTank), true) as PoisonNukeTank;
					poisonNukeTank.difficulty = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Spawns a convoy of basic tanks every 4 time units. tankNumberCounter picks the convoy's size
	/// and health from the table below, so each convoy is at least as large as the one before.
	/// </summary>
	private void spawnBasicTanks()
	{
		spawnTanksTimer -= timeElapsed;
		if (spawnTanksTimer < 0f)
		{
			spawnTanksTimer = 4f;
			float groupAngle = UMath.random() * 360f;
			Enemy previousTank = null;
			int tankCount = 1;
			float healthFactor = 1f;
			// Counter 0 to 1 gives 2 tanks at 0.75 health, and 2 to 3 gives 3 at 0.5. From 6 on,
			// health holds at 0.3 while the size climbs to 13 by counter 32.
			if (tankNumberCounter < 2)
			{
				tankCount = 2;
				healthFactor = 0.75f;
			}
			else if (tankNumberCounter < 4)
			{
				tankCount = 3;
				healthFactor = 0.5f;
			}
			else if (tankNumberCounter < 6)
			{
				tankCount = 4;
				healthFactor = 0.4f;
			}
			else if (tankNumberCounter < 9)
			{
				tankCount = 6;
				healthFactor = 0.3f;
			}
			else if (tankNumberCounter < 12)
			{
				tankCount = 7;
				healthFactor = 0.3f;
			}
			else if (tankNumberCounter < 15)
			{
				tankCount = 8;
				healthFactor = 0.3f;
			}
			else if (tankNumberCounter < 18)
			{
				tankCount = 9;
				healthFactor = 0.3f;
			}
			else if (tankNumberCounter < 22)
			{
				tankCount = 10;
				healthFactor = 0.3f;
			}
			else if (tankNumberCounter < 27)
			{
				tankCount = 11;
				healthFactor = 0.3f;
			}
			else if (tankNumberCounter < 32)
			{
				tankCount = 12;
				healthFactor = 0.3f;
			}
			else if (tankNumberCounter < 37)
			{
				tankCount = 13;
				healthFactor = 0.3f;
			}
			else
			{
				// Past counter 36, one tank is added for every 4 convoys. (tankNumberCounter - 37)
				// / 4 is integer division, so counter 40 gives 13 and counter 45 gives 15.
				tankCount = 13 + UMath.floor((tankNumberCounter - 37) / 4);
				healthFactor = 0.3f;
			}
			// Every convoy then gets 2 more tanks and a quarter less health. For example, counter
			// 0 ends as 4 tanks at 0.75 * 0.75 = 0.5625.
			tankCount += 2;
			healthFactor *= 0.75f;
			tankNumberCounter++;
			// Convoys enter from above (side 0, y -120) or below (side 1, y height + 120), within
			// 100 of the centre horizontally.
			int spawnSide = sides.getRndElement(true, false);
			float anchorX = 0f;
			float anchorY = 0f;
			int groupEnemyIndex = Enemy.increaseAndGetGroupEnemyIndex();
			for (int i = 0; i < tankCount; i++)
			{
				Enemy tank = spawnEnemy(typeof(BasicTank), true);
				float groupSpacing = 70f;
				if (spawnSide == 0)
				{
					tank._x = FlxG.center + randomRange(100f, -100f);
					tank.y = -120f;
				}
				else
				{
					tank._x = FlxG.center + randomRange(100f, -100f);
					tank.y = FlxG.height + 120f;
				}
				// The first tank's position becomes the anchor that the rest of the convoy
				// clusters around.
				if (previousTank == null)
				{
					anchorX = tank._x;
					anchorY = tank._y;
				}
				// survivalLevel scales health from 1 at level 4 or lower to 1.3 at level 8 or
				// higher, giving 1.15 at level 6.
				tank.health = 1.5f * tank.startHealth * healthFactor * scaleclamp(survivalLevel, 4f, 8f, 1f, 1.3f);
				// One group index is drawn per convoy and given to every tank in it.
				tank.enemyGroupIndex = groupEnemyIndex;
				tank.spawnPoint.zoneHeightAdd = tank.spawnPoint.zoneWidthAdd = 100f;
				tank.ammoSpawnNumber = 2;
				// Each follower is moved to within 63 (0.9 * 70) of the anchor on each axis. It
				// copies the previous tank's angle and speed, so the whole convoy keeps one
				// heading.
				if (previousTank != null)
				{
					tank._x = anchorX + randomRange(groupSpacing * 0.9f, 0f - groupSpacing * 0.9f);
					tank._y = anchorY + randomRange(groupSpacing * 0.9f, 0f - groupSpacing * 0.9f);
					tank.direction = previousTank.angle;
					tank.angle = tank.direction;
					tank.setVelocity(previousTank.speed, tank.direction);
				}
				previousTank = tank;
			}
		}
	}

	/// <summary>
	/// Adds the water zones that match the chosen background. Indexes 0 to 5 add none, 6 and 7 add
	/// the same four strips, and 8 lines all four sides with 50-wide strips on a FlxG.height
	/// square.
	/// </summary>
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
		{
			int num2 = 26;
			// 20 - 26 places the first strip at x -6, partly past the left edge.
			addWaterZone(20 - num2, 28f, 26, 532, false, false, 0f, false);
			addWaterZone(60 - num2, 88f, 26, 408, false, false, 0f, false);
			addWaterZone(528f, 32f, 26, 528, false, false, 0f, false);
			addWaterZone(488f, 88f, 26, 408, false, false, 0f, false);
			break;
		}
		case 7:
		{
			int num = 26;
			addWaterZone(20 - num, 28f, 26, 532, false, false, 0f, false);
			addWaterZone(60 - num, 88f, 26, 408, false, false, 0f, false);
			addWaterZone(528f, 32f, 26, 528, false, false, 0f, false);
			addWaterZone(488f, 88f, 26, 408, false, false, 0f, false);
			break;
		}
		case 8:
			// The top and bottom strips span the full width. The side strips fill the height - 100
			// between them, starting at y 50.
			addWaterZone(0f, 0f, UMath.round(FlxG.height), 50, false, false, 0f, true);
			addWaterZone(0f, FlxG.height - 50f, UMath.round(FlxG.height), 50, false, false, 0f, true);
			addWaterZone(FlxG.height - 50f, 50f, 50, UMath.round(FlxG.height - 100f), false, false, 0f, true);
			addWaterZone(0f, 50f, 50, UMath.round(FlxG.height - 100f), false, false, 0f, true);
			break;
		case 9:
			addWaterZone(20f, 128f, 532, 32, false, false, 0f, false);
			break;
		case 10:
			addWaterZone(20f, 128f, 532, 32, false, false, 0f, false);
			break;
		}
	}

	/// <summary>
	/// Indexes 0 to 9 pick world 3 backgrounds 1 to 10 with their water layers. Any other index
	/// adds nothing.
	/// </summary>
	private void setBackgroundByIndex(int backgroundIndex)
	{
		switch (backgroundIndex)
		{
		case 0:
			addBackground(Data.instance.survivalWorld3Background1, Data.instance.survivalWorld3Background1Water, 1f, 1f, false);
			break;
		case 1:
			addBackground(Data.instance.survivalWorld3Background2, Data.instance.survivalWorld3Background2Water, 1f, 1f, false);
			break;
		case 2:
			addBackground(Data.instance.survivalWorld3Background3, Data.instance.survivalWorld3Background3Water, 1f, 1f, false);
			break;
		case 3:
			addBackground(Data.instance.survivalWorld3Background4, Data.instance.survivalWorld3Background4Water, 1f, 1f, false);
			break;
		case 4:
			addBackground(Data.instance.survivalWorld3Background5, Data.instance.survivalWorld3Background5Water, 1f, 1f, false);
			break;
		case 5:
			addBackground(Data.instance.survivalWorld3Background6, Data.instance.survivalWorld3Background6Water, 1f, 1f, false);
			break;
		case 6:
			addBackground(Data.instance.survivalWorld3Background7, Data.instance.survivalWorld3Background7Water, 1f, 1f, false);
			break;
		case 7:
			addBackground(Data.instance.survivalWorld3Background8, Data.instance.survivalWorld3Background8Water, 1f, 1f, false);
			break;
		case 8:
			addBackground(Data.instance.survivalWorld3Background9, Data.instance.survivalWorld3Background9Water, 1f, 1f, false);
			break;
		case 9:
			addBackground(Data.instance.survivalWorld3Background10, Data.instance.survivalWorld3Background10Water, 1f, 1f, false);
			break;
		}
	}

	/// <summary>
	/// Each call builds the target from a fixed base for the goal type plus goalConditionAdd, not
	/// from any earlier target. It then records this call's type in goalType.
	/// </summary>
	protected override void setupAddGoal(int goalType, float goalConditionAdd = 0f, string forceGoalText = "")
	{
		if (goalType == Level.GOAL_SCORE)
		{
			// The score target is relative to the saved score. levelScore 20000, nextLevelScore
			// 15000 and survivalLevel 2 give 20000 + 15000 + 6000 = 41000.
			setGoal(goalType, (float)saveData.levelScore + nextLevelScore + goalConditionAdd + (float)(3000 * survivalLevel), true, forceGoalText);
		}
		else if (goalType == Level.GOAL_KILL_ALL)
		{
			setGoal(goalType, 10f + goalConditionAdd, true, forceGoalText);
		}
		else if (goalType == Level.GOAL_DEFLECT_BULLETS)
		{
			setGoal(goalType, 50f + goalConditionAdd, true, forceGoalText);
		}
		else if (goalType == Level.GOAL_SURVIVE_X_SECONDS)
		{
			setGoal(goalType, 10f + goalConditionAdd, true, forceGoalText);
		}
		else if (goalType == Level.GOAL_SAVE_PUSSIES)
		{
			setGoal(goalType, 120f + goalConditionAdd, true, forceGoalText);
		}
		else if (goalType == Level.GOAL_KILL_WITH_PROPELLERS)
		{
			setGoal(goalType, 5f + goalConditionAdd, true, forceGoalText);
		}
		else if (goalType == Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS)
		{
			setGoal(goalType, 2f + goalConditionAdd, true, forceGoalText);
		}
		else if (goalType == Level.GOAL_RAISE_COMBO)
		{
			setGoal(goalType, 36f + goalConditionAdd, true, forceGoalText);
		}
		else if (goalType == Level.GOAL_BLOW_OFF_POISON)
		{
			setGoal(goalType, 80f + goalConditionAdd, true, forceGoalText);
		}
		else
		{
			// Goal types without their own base, such as GOAL_COLLECT_POWERUPS, start from 8.
			setGoal(goalType, 8f + goalConditionAdd, true, forceGoalText);
		}
		this.goalType = goalType;
	}

	/// <summary>
	/// Rebuilds a round: clears waves, decides whether it is a boss round, picks the round type and
	/// goal, and sets up that type's content. Finally, a boss round may override the goal.
	/// </summary>
	protected override void setRandomLevel()
	{
		setWeather();
		clearWaves();
		// Integer division: survivalLevel 0 to 2 gives 3, 3 to 5 gives 4, and 9 gives 6.
		int difficultyStep = 3 + survivalLevel / 3;
		// Every third round is a boss round: survivalLevel 2, 5, 8 and so on.
		if (survivalLevel % 3 == 2)
		{
			spawnBossFlag = true;
		}
		else
		{
			spawnBossFlag = false;
		}
		// counterCurrentSet is assigned here, before any addWave call below, because the addWave
		// override reads it.
		counterCurrentSet = countersRandomSets.getRndElement(true, false);
		currentSpawnCountType = SpawnCountType.NORMAL;
		int backgroundIndex = 0;
		// The drawn goal is set first. The round type blocks below may call setupAddGoal or
		// setGoal again with a new target for the same or a different goal.
		int goalType = goals.getRndElement(true, false);
		if (goalType == Level.GOAL_KILL_ALL)
		{
			// At difficultyStep 3, kill-all needs 10 + 6 = 16 kills and propeller kills need 5 + 3
			// = 8.
			setupAddGoal(Level.GOAL_KILL_ALL, difficultyStep * 2);
		}
		else if (goalType == Level.GOAL_KILL_WITH_PROPELLERS)
		{
			setupAddGoal(Level.GOAL_KILL_WITH_PROPELLERS, difficultyStep * 1);
		}
		else if (goalType == Level.GOAL_DEFLECT_BULLETS)
		{
			setupAddGoal(Level.GOAL_DEFLECT_BULLETS, difficultyStep * 10);
		}
		else if (goalType == Level.GOAL_SCORE)
		{
			setupAddGoal(Level.GOAL_SCORE);
		}
		else if (goalType == Level.GOAL_SURVIVE_X_SECONDS)
		{
			setupAddGoal(Level.GOAL_SURVIVE_X_SECONDS);
		}
		else if (goalType == Level.GOAL_SAVE_PUSSIES)
		{
			setupAddGoal(Level.GOAL_SAVE_PUSSIES);
		}
		// Round type 1: background 0, spread-shooting tanks, steady nuke tanks and Chinooks, and a
		// nuke spawner that gives gas shields.
		if (counterCurrentSet == 1)
		{
			currentSpawnCountType = SpawnCountType.LOTS_OF_AT_SAME_PLACE;
			backgroundIndex = 0;
			setBackgroundByIndex(backgroundIndex);
			setWaterZones(backgroundIndex);
			addWave(3f, 1f, 1f, 1.6f);
			addWave(5f, 2f, 0.6f, 0.9f);
			addWave(3f, 3f, 1.5f, -1f);
			addWave(6f, 2f, 0.7f, 1f);
			addWave(3f, 3f, 2f, -1f);
			addWave(7f, 2f, 0.9f, 1.2f);
			addWave(3f, 3f, 2f, -1f);
			List<object> list = new List<object>();
			list.Add(typeof(TankEdgeSpreadShoot));
			addEnemySet(list);
			EnemyFactory nukeTankFactory = FlxNew.Create<EnemyFactory>(false);
			nukeTankFactory.Construct(typeof(NukeTank), 1, 0.3f, false, false, 20f, null, -1000f, null);
			nukeTankFactory.setupInfiniteSpawn(4f, true);
			nukeTankFactory.healthMulti = 0.2f;
			enemyFactories.Add(nukeTankFactory);
			EnemyFactory chinookFactory = FlxNew.Create<EnemyFactory>(false);
			chinookFactory.Construct(typeof(Chinook), 1, 0.3f, false, false, 20f, null, -1000f, null);
			chinookFactory.setupInfiniteSpawn(4.5f, true);
			enemyFactories.Add(chinookFactory);
			autonukeTargetSpawnsShields = true;
			nukeSpawner = FlxNew.Create<NukeSpawner>(false);
			nukeSpawner.Construct();
			nukeSpawner.nukeSpawnSpeed = 1.4f;
			nukeSpawner.spawnGasShields = true;
			setStartShootSpeedMulti(0.25f);
			setNormalDifficulty();
			setStartLevelSpawningSpeed(1f);
			setStartMovementSpeed(speedMulti * 0.8f);
			forcingEnemySpawnWithoutEntryTimerAllowed = false;
			addSpeedMultiPerWave = 0.01f;
			addSpawnMultiPerWave = 0.1f;
			// difficultyStep 3 scales to 1 + 5 * 3 / 14 ≈ 2.07. This rounds to 2, giving 8. The
			// value caps at 6 * 4 = 24 from difficultyStep 14.
			spawnCounter = UMath.round(scaleclamp(difficultyStep, 0f, 14f, 1f, 6f)) * 4;
			// Whatever goal was drawn, round type 1 ends with a survive goal. Either it is 8 with
			// overdrive resetting progress, or it is 9 with shooting resetting progress and a
			// slower nuke spawner.
			if ((double)UMath.random() > 0.5)
			{
				setGoal(Level.GOAL_SURVIVE_X_SECONDS, 8f, true, string.Empty);
				nukeSpawner.nukeSpawnSpeed = 1.2f;
				resetProgressWhenUseOverdrive = true;
			}
			else
			{
				setGoal(Level.GOAL_SURVIVE_X_SECONDS, 9f, true, string.Empty);
				nukeSpawner.nukeSpawnSpeed = 1f;
				resetProgressWhenShooting = true;
			}
		}
		else if (counterCurrentSet == 2)
		{
			// Round type 2: a random background from 0 to 7 and poison nuke tanks, with each spawn
			// set to give 12 gases.
			backgroundIndex = backgroundsIndexes.getRndElement(true, false);
			setBackgroundByIndex(backgroundIndex);
			setWaterZones(backgroundIndex);
			poisonNukeTrucksGasCountPerSpawn = 12;
			List<object> list = new List<object>();
			list.Add(typeof(PoisonNukeTank));
			list.Add(typeof(PoisonNukeTank));
			addEnemySet(list);
			addWave(8f, 2f, 0.7f, 1f);
			addWave(3f, 3f, 1.5f, -1f);
			addWave(6f, 2f, 0.7f, 1f);
			addWave(3f, 3f, 2f, -1f);
			addWave(7f, 2f, 0.9f, 1.2f);
			addWave(3f, 3f, 2f, -1f);
			setStartLevelSpawningSpeed(2.5f);
			globalSpawnSpeedMulti = 1f;
			// At difficultyStep 3, speed is 0.83 and the spawn multiplier is startLevelSpawnSpeed
			// plus 0.3.
			speedMulti = 0.8f + 0.01f * (float)difficultyStep;
			levelSpawnSpeedMulti = startLevelSpawnSpeed + 0.1f * (float)difficultyStep;
			// Existing gas is destroyed and poisonGasesBlownOffCount zeroed before the goal block
			// below runs.
			destroyGas();
			poisonGasesBlownOffCount = 0;
			if (goalType == Level.GOAL_KILL_ALL)
			{
				// At difficultyStep 3 this gives 10 + 3 - 5 = 8 kills. The propeller goal gives 5
				// + 1.5 - 1 = 5.5.
				setupAddGoal(Level.GOAL_KILL_ALL, difficultyStep * 1 - 5);
			}
			if (goalType == Level.GOAL_KILL_WITH_PROPELLERS)
			{
				setupAddGoal(Level.GOAL_KILL_WITH_PROPELLERS, (float)difficultyStep * 0.5f - 1f);
			}
			// The blow-off goal replaces any goal set above when the drawn goal is save-pussies,
			// deflect or blow-off. It also replaces it whenever a random draw exceeds 0.7.
			if (goalType == Level.GOAL_SAVE_PUSSIES || goalType == Level.GOAL_DEFLECT_BULLETS || goalType == Level.GOAL_BLOW_OFF_POISON || (double)UMath.random() > 0.7)
			{
				// This add goes on top of the base 80. For difficultyStep 3 with 10 living gases,
				// the target is 80 - 70 + 6 + 7 = 23.
				setupAddGoal(Level.GOAL_BLOW_OFF_POISON, -70 + difficultyStep * 2 + (float)game.gases.countLiving() * 0.7f);
			}
			else if (goalType == Level.GOAL_SCORE)
			{
				// At difficultyStep 3 the score target is saved score + 15000 + 90000 + 3000 *
				// survivalLevel.
				setupAddGoal(Level.GOAL_SCORE, 60000 + 10000 * difficultyStep);
			}
			else if ((double)UMath.random() > 0.8)
			{
				// Collect-powerups uses the default base of 8, so at difficultyStep 3 it asks for
				// 8 + 40 + 9 = 57.
				setupAddGoal(Level.GOAL_COLLECT_POWERUPS, 40 + difficultyStep * 3);
			}
			EnemyFactory airPlaneFactory = FlxNew.Create<EnemyFactory>(false);
			airPlaneFactory.Construct(typeof(AirPlane), 1, 0.02f, true, false, 50f, null, -1000f, null);
			airPlaneFactory.setupInfiniteSpawn(4f, true);
			enemyFactories.Add(airPlaneFactory);
			// A survive goal makes the airplane factory use 1 instead of 4, and sets the survive
			// target back to its base of 10.
			if (goalType == Level.GOAL_SURVIVE_X_SECONDS)
			{
				airPlaneFactory.setupInfiniteSpawn(1f, true);
				setupAddGoal(Level.GOAL_SURVIVE_X_SECONDS);
			}
		}
		else if (counterCurrentSet == 3)
		{
			// Round type 3: Chinook and MIG sets, which spawnEnemyFinal turns into formations,
			// plus an infinite Zepelin factory. update also runs nuke tank bursts in this type.
			backgroundIndex = backgroundsIndexes.getRndElement(true, false);
			setBackgroundByIndex(backgroundIndex);
			setWaterZones(backgroundIndex);
			addWave(3f, 1f, 1f, 1.6f);
			addWave(5f, 2f, 0.6f, 0.9f);
			addWave(3f, 3f, 1.5f, -1f);
			addWave(6f, 2f, 0.7f, 1f);
			addWave(3f, 3f, 2f, -1f);
			addWave(7f, 2f, 0.9f, 1.2f);
			addWave(3f, 3f, 2f, -1f);
			List<object> list = new List<object>();
			list.Add(typeof(Chinook));
			list.Add(typeof(MIG));
			list.Add(typeof(Chinook));
			addEnemySet(list);
			list = new List<object>();
			list.Add(typeof(MIG));
			list.Add(typeof(Chinook));
			list.Add(typeof(Chinook));
			addEnemySet(list);
			list = new List<object>();
			list.Add(typeof(Chinook));
			list.Add(typeof(MIG));
			list.Add(typeof(Chinook));
			addEnemySet(list);
			EnemyFactory zepelinFactory = FlxNew.Create<EnemyFactory>(false);
			zepelinFactory.Construct(typeof(Zepelin), 2, 0.25f, false, false, 20f, null, -1000f, null);
			zepelinFactory.setupInfiniteSpawn(6f, true);
			zepelinFactory.healthMulti = 0.25f;
			enemyFactories.Add(zepelinFactory);
			tempHealthMulti = 0.5f;
			setStartLevelSpawningSpeed(1.1f);
			setStartShootSpeedMulti(1f);
			levelSpawnSpeedMulti = startLevelSpawnSpeed + 0.1f * (float)difficultyStep;
			speedMulti = startSpeedMulti + 0.01f * (float)difficultyStep;
			nukeTankHealthMulti = 20f;
			// Slows spawnNukeTanks bursts to a sixth of the default rate. The value stays on the
			// instance for later rounds.
			nukeTankSpawnSpeed = 0.05f;
			// Starting high means later rounds spawn larger Chinook groups. difficultyStep 3 gives
			// 18, so 18 / 4 = 4 extra Chinooks.
			chinookCounter = difficultyStep * 6;
			shootSpeedMulti = startShootSpeedMulti + 0.1f;
			// A save-pussies draw is replaced by a deflect goal, which is 50 + 30 = 80 bullets at
			// difficultyStep 3.
			if (goalType == Level.GOAL_SAVE_PUSSIES)
			{
				setupAddGoal(Level.GOAL_DEFLECT_BULLETS, 10 * difficultyStep);
			}
		}
		else if (counterCurrentSet == 4)
		{
			// Round type 4: one of backgrounds 6 to 8, basic tank convoys from update, an ally
			// edge spawner and infinite poison nuke tank and laser submarine factories.
			backgroundIndex = PH.choose(new List<int>()
			{
				6,
				7,
				8
			});
			setBackgroundByIndex(backgroundIndex);
			setWaterZones(backgroundIndex);
			// These waves go through the addWave override, which raises their spawn speeds by 10%
			// in this round type.
			addWave(8f, 2f, 0.7f, 1f);
			addWave(3f, 3f, 1.5f, -1f);
			addWave(6f, 2f, 0.7f, 1f);
			addWave(3f, 3f, 2f, -1f);
			addWave(7f, 2f, 0.9f, 1.2f);
			addWave(3f, 3f, 2f, -1f);
			// A random draw picks either the three 3-enemy sets or the three 4-enemy sets with
			// extra poison nuke tanks.
			bool flag = (double)UMath.random() > 0.5;
			if (!flag)
			{
				List<object> list = new List<object>();
				list.Add(typeof(LaserSubmarine));
				list.Add(typeof(AirPlane));
				list.Add(typeof(PoisonNukeTank));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(LaserSubmarine));
				list.Add(typeof(AirPlane));
				list.Add(typeof(PoisonNukeTank));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(PoisonNukeTank));
				list.Add(typeof(LaserSubmarine));
				list.Add(typeof(AirPlane));
				addEnemySet(list);
			}
			else
			{
				List<object> list = new List<object>();
				list.Add(typeof(PoisonNukeTank));
				list.Add(typeof(LaserSubmarine));
				list.Add(typeof(AirPlane));
				list.Add(typeof(PoisonNukeTank));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(PoisonNukeTank));
				list.Add(typeof(LaserSubmarine));
				list.Add(typeof(AirPlane));
				list.Add(typeof(PoisonNukeTank));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(PoisonNukeTank));
				list.Add(typeof(LaserSubmarine));
				list.Add(typeof(PoisonNukeTank));
				list.Add(typeof(AirPlane));
				addEnemySet(list);
			}
			spawningBasicTanks = true;
			nukeSpawner = FlxNew.Create<NukeSpawner>(false);
			nukeSpawner.Construct();
			nukeSpawner.nukeSpawnSpeed = 3f;
			nukeSpawner.spawnGasBullets = true;
			AllyEdgeSpawner allyEdgeSpawner = FlxNew.Create<AllyEdgeSpawner>(false);
			allyEdgeSpawner.Construct();
			allyEdgeSpawner.isMiddleTarget = true;
			allyEdgeSpawner.index = 6;
			allyEdgeSpawner.spawnSpeedMulti = 1.5f;
			allyEdgeSpawner.spawnNumberAdd = 36;
			game.backgroundLayer.add(allyEdgeSpawner);
			addAllyEdgeSpawner(allyEdgeSpawner);
			EnemyFactory poisonNukeTankFactory = FlxNew.Create<EnemyFactory>(false).Construct(typeof(PoisonNukeTank), 1, 0.2f, false, false, 0f, null, -1000f, null);
			poisonNukeTankFactory.setupInfiniteSpawn(4.4f, true);
			enemyFactories.Add(poisonNukeTankFactory);
			EnemyFactory laserSubmarineFactory = FlxNew.Create<EnemyFactory>(false).Construct(typeof(LaserSubmarine), 1, 0.2f, false, false, 0f, null, -1000f, null);
			laserSubmarineFactory.setupInfiniteSpawn(4.4f, true);
			enemyFactories.Add(laserSubmarineFactory);
			nukeSpawner.nukeSpawnSpeed = 5f;
			setStartLevelSpawningSpeed(levelSpawnSpeedMulti + 0.2f);
			setStartShootSpeedMulti(1f);
			shootSpeedMulti = startShootSpeedMulti + (float)difficultyStep * 0.02f;
			levelSpawnSpeedMulti = startLevelSpawnSpeed + 0.05f * (float)difficultyStep;
			nukeSpawner.pauseSpawningFlag = true;
			// Convoy sizing starts further along the table in later rounds. difficultyStep 3 starts
			// at counter 12, so each convoy has 8 + 2 = 10 tanks.
			tankNumberCounter = difficultyStep * 4;
			// At difficultyStep 3 the score goal adds 64000, kill-all needs 10 - 4 + 18 = 24 and
			// propeller kills need 5 - 6 + 18 = 17.
			if (goalType == Level.GOAL_SCORE)
			{
				setupAddGoal(Level.GOAL_SCORE, 40000 + 8000 * difficultyStep);
			}
			if (goalType == Level.GOAL_KILL_ALL)
			{
				setupAddGoal(Level.GOAL_KILL_ALL, -4 + difficultyStep * 6);
			}
			if (goalType == Level.GOAL_KILL_WITH_PROPELLERS)
			{
				setupAddGoal(Level.GOAL_KILL_WITH_PROPELLERS, -6 + difficultyStep * 6);
			}
			if (goalType == Level.GOAL_SAVE_PUSSIES)
			{
				// The save goal first drops to 120 - 40 = 80. On the random branch it becomes 120
				// - 40 - 40 = 40, with overdrive resetting progress.
				setupAddGoal(Level.GOAL_SAVE_PUSSIES, -40f);
				if ((double)UMath.random() > 0.5)
				{
					// goalCondition already holds the reduced target, so adding the same -40 plus
					// minus half of it halves that target.
					setupAddGoal(Level.GOAL_SAVE_PUSSIES, -40f + (0f - goalCondition) * 0.5f);
					resetProgressWhenUseOverdrive = true;
				}
			}
		}
		else if (counterCurrentSet == 5)
		{
			// Round type 5: the bordered background 8, laser submarines and nuke tanks that fire
			// bullets, while update streams swimming allies in from one edge.
			clearWaves();
			backgroundIndex = 8;
			setBackgroundByIndex(backgroundIndex);
			setWaterZones(backgroundIndex);
			autonukeTargetSpawnsShields = true;
			nukeSpawner = FlxNew.Create<NukeSpawner>(false);
			nukeSpawner.Construct();
			nukeSpawner.spawnGasBullets = false;
			nukeSpawner.spawnGasShields = true;
			EnemyFactory nukeTankBulletsFactory = FlxNew.Create<EnemyFactory>(false);
			nukeTankBulletsFactory.Construct(typeof(NukeTankBullets), 2, 0f, false, false, 20f, null, -1000f, null);
			nukeTankBulletsFactory.infinite = true;
			enemyFactories.Add(nukeTankBulletsFactory);
			EnemyFactory laserSubmarineFactory = FlxNew.Create<EnemyFactory>(false).Construct(typeof(LaserSubmarine), 1, 0.2f, false, false, 0f, null, -1000f, null);
			laserSubmarineFactory.infinite = true;
			enemyFactories.Add(laserSubmarineFactory);
			List<object> list = new List<object>();
			list.Add(typeof(LaserSubmarine));
			addEnemySet(list);
			addWave(3f, 1f, 1f, 1.6f);
			addWave(5f, 2f, 0.6f, 0.9f);
			addWave(3f, 3f, 1.5f, -1f);
			addWave(6f, 2f, 0.7f, 1f);
			addWave(3f, 3f, 2f, -1f);
			addWave(7f, 2f, 0.9f, 1.2f);
			addWave(3f, 3f, 2f, -1f);
			forcingEnemySpawnWithoutEntryTimerAllowed = false;
			nukeTankBulletsFactory.setupInfiniteSpawn(5f, true);
			// The bullet nuke tank factory is set to spawn 2 enemies, written to both the current
			// count and the start count.
			nukeTankBulletsFactory.startNumberOfEnemiesToSpawn = (nukeTankBulletsFactory.numberOfEnemiesToSpawn = 2);
			laserSubmarineFactory.setupInfiniteSpawn(4.4f, true);
			nukeSpawner.nukeSpawnSpeed = 4f;
			setStartLevelSpawningSpeed(levelSpawnSpeedMulti * 0.2f);
			setStartShootSpeedMulti(shootSpeedMulti);
			levelSpawnSpeedMulti = startLevelSpawnSpeed + 0.06f * (float)difficultyStep;
			speedMulti = startSpeedMulti + 0.01f * (float)difficultyStep;
			laserSubmarineHealthMulti = 0.5f;
			nukeSpawner.nukeSpawnSpeed = 1f;
			// Delays shrink geometrically with difficultyStep. For difficultyStep 3, this gives
			// 0.93^3 ≈ 0.80 and 0.95^3 ≈ 0.86 of the start delay.
			nukeTankBulletsFactory.infiniteFactoryDelay = nukeTankBulletsFactory.startInfiniteFactoryDelay * UMath.pow(0.93f, difficultyStep);
			laserSubmarineFactory.infiniteFactoryDelay = laserSubmarineFactory.startInfiniteFactoryDelay * UMath.pow(0.95f, difficultyStep);
			shootSpeedMulti = startShootSpeedMulti + 0.5f;
			// Score adds 10000 to the usual target. Kill-all needs 6 and propeller kills need 1,
			// whatever difficultyStep is.
			if (goalType == Level.GOAL_SCORE)
			{
				setupAddGoal(Level.GOAL_SCORE, 10000f);
			}
			if (goalType == Level.GOAL_KILL_ALL)
			{
				setupAddGoal(Level.GOAL_KILL_ALL, -4f);
			}
			if (goalType == Level.GOAL_KILL_WITH_PROPELLERS)
			{
				setupAddGoal(Level.GOAL_KILL_WITH_PROPELLERS, -4f);
			}
		}
		else
		{
			// Any other round type value gets kill-all with infinite soldiers and tank and
			// airplane sets. Hard mode uses plain airplanes in place of the avoiding ones.
			setupAddGoal(Level.GOAL_KILL_ALL);
			setupAddEnemyFactory(typeof(Soldier), 24, 0.02f, true, false, 50f, null, -1000f).setupInfiniteSpawn(3f, true);
			if (!Level.isHardMode)
			{
				List<object> list = new List<object>();
				list.Add(typeof(AirPlaneAvoidsWhenNear));
				list.Add(typeof(BasicTank));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(AirPlaneAvoidsWhenNear));
				list.Add(typeof(AirPlane));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(BasicTank));
				list.Add(typeof(BasicTank));
				list.Add(typeof(AirPlaneAvoidsWhenNear));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(BasicTank));
				list.Add(typeof(BasicTank));
				list.Add(typeof(AirPlaneAvoidsWhenNear));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(AirPlaneAvoidsWhenNear));
				list.Add(typeof(BasicTank));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(BasicTank));
				list.Add(typeof(BasicTank));
				list.Add(typeof(AirPlane));
				list.Add(typeof(AirPlaneAvoidsWhenNear));
				addEnemySet(list);
			}
			else
			{
				List<object> list = new List<object>();
				list.Add(typeof(AirPlane));
				list.Add(typeof(BasicTank));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(AirPlane));
				list.Add(typeof(AirPlane));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(BasicTank));
				list.Add(typeof(BasicTank));
				list.Add(typeof(AirPlane));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(BasicTank));
				list.Add(typeof(BasicTank));
				list.Add(typeof(AirPlane));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(AirPlane));
				list.Add(typeof(BasicTank));
				addEnemySet(list);
				list = new List<object>();
				list.Add(typeof(BasicTank));
				list.Add(typeof(BasicTank));
				list.Add(typeof(AirPlane));
				list.Add(typeof(AirPlane));
				addEnemySet(list);
			}
		}
		// On a boss round, the goal may be replaced with killing the boss. Otherwise a survive
		// goal becomes 14 and a score goal becomes a flat 100000.
		if (!spawnBossFlag)
		{
			return;
		}
		// The boss goal becomes more likely as difficultyStep grows. At difficultyStep 3 the
		// threshold is 0.6, a 40% chance. From difficultyStep 15 on, the boss goal is always
		// chosen.
		if ((double)UMath.random() > 0.75 - (float)difficultyStep * 0.05f)
		{
			setGoal(Level.GOAL_KILL_BOSS, 1f, true, string.Empty);
			goalType = Level.GOAL_KILL_BOSS;
		}
		else
		{
			if (goalType == Level.GOAL_SURVIVE_X_SECONDS)
			{
				setGoal(Level.GOAL_SURVIVE_X_SECONDS, 14f, true, string.Empty);
			}
			if (goalType == Level.GOAL_SCORE)
			{
				setGoal(Level.GOAL_SCORE, 100000f, true, string.Empty);
			}
		}
		// Boss rounds never reset progress on shooting or overdrive, clearing what round types 1
		// and 4 may have set.
		resetProgressWhenShooting = false;
		resetProgressWhenUseOverdrive = false;
		// Score and boss goals start from cleared conditions. goalType was updated above when the
		// boss goal was chosen, so that case is caught here.
		if (goalType == Level.GOAL_SCORE || goalType == Level.GOAL_KILL_BOSS)
		{
			resetAllGoalConditions();
		}
	}

	/// <summary>
	/// Outside round type 3, spawning goes to the base. In type 3, each spawn becomes a formation:
	/// a group for Chinooks and a single enemy for other types.
	/// </summary>
	protected override void spawnEnemyFinal(Type enemyType2)
	{
		if (counterCurrentSet != 3)
		{
			base.spawnEnemyFinal(enemyType2);
			return;
		}
		float groupAngle = UMath.random() * 360f;
		Enemy previousEnemy = null;
		int groupSize = 1;
		float healthFactor = 0.5f;
		if (enemyType2 == typeof(Chinook))
		{
			// Group size is a draw from 3, 3, 4, 5, 6 plus chinookCounter / 4. For example, a draw
			// of 3 with chinookCounter 18 gives 3 + 4 = 7, and survivalLevel 1 adds 4 more.
			groupSize = chinookCounterChance.getRndElement(true, false) + UMath.floor(chinookCounter / 4);
			if (survivalLevel == 1)
			{
				groupSize += 4;
			}
		}
		// chinookCounter grows on every type 3 spawn, MIGs included, so Chinook groups keep
		// growing through the round.
		chinookCounter++;
		int groupEnemyIndex = Enemy.increaseAndGetGroupEnemyIndex();
		for (int i = 0; i < groupSize; i++)
		{
			Enemy enemy = spawnEnemy(enemyType2, true);
			float groupSpacing = 70f;
			// Each enemy is moved 70 toward the arena centre from its spawn point.
			float angleToCenter = enemy.angleTowards(FlxG.center, FlxG.center);
			enemy.x += lengthdir_x(groupSpacing, angleToCenter);
			enemy.y += lengthdir_y(groupSpacing, angleToCenter);
			// Health is 0.75 of startHealth up to survivalLevel 4, rising to 0.975 at level 8 and
			// above.
			enemy.health = 1.5f * enemy.startHealth * healthFactor * scaleclamp(survivalLevel, 4f, 8f, 1f, 1.3f);
			enemy.enemyGroupIndex = groupEnemyIndex;
			enemy.spawnPoint.zoneHeightAdd = enemy.spawnPoint.zoneWidthAdd = 100f;
			if (enemy != null)
			{
				// Every member counts toward the wave, so a large group can finish a wave and move
				// on to the next one partway through.
				waveFinished = wave.signalEnemySpawn(enemy);
				if (waveFinished)
				{
					selectNextWave();
				}
			}
			enemy.ammoSpawnNumber = 2;
			// Each follower lands within 63 of the previous member rather than the first, so the
			// group can trail out as a chain. It also copies that member's heading and speed.
			if (previousEnemy != null)
			{
				enemy._x = previousEnemy._x + randomRange(groupSpacing * 0.9f, 0f - groupSpacing * 0.9f);
				enemy._y = previousEnemy._y + randomRange(groupSpacing * 0.9f, 0f - groupSpacing * 0.9f);
				enemy.direction = previousEnemy.angle;
				enemy.angle = enemy.direction;
				enemy.setVelocity(previousEnemy.speed, enemy.direction);
			}
			previousEnemy = enemy;
		}
	}

	/// <summary>
	/// In round type 4, both spawn speeds rise by 10%, but an end speed of -1 passes through
	/// unchanged. For example, (8, 2, 0.7, 1) becomes 0.77 and 1.1, and (3, 3, 1.5, -1) becomes
	/// 1.65 and -1.
	/// </summary>
	protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
	{
		if (counterCurrentSet == 4)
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
}
