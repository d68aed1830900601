/*
 * Runs a night level ringed by four 50-unit water strips. Swimming allies pour in from one edge at
 * a time and head toward the shore, while NukeTankBullets and LaserSubmarine factories spawn
 * endlessly and the nuke spawner makes gas shields instead of gas bullets. update first forces
 * per-level factory and nuke settings for survival levels 0 to 2, then runs the base update, adds
 * newly saved cats to count, and spawns allies. Once count passes 50, a new entry edge is drawn
 * from sides. From survival level 3 on, only calculateDifficulty shortens the factory delays.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelNightShieldsAndAlliasSpawningOnRandomSides:Level
{
	private EnemyFactory nukeTankFactory;

	private EnemyFactory laserSubmarineFactory;

	/// <summary>
	/// Edges 0 to 3, each listed twice. update brings allies in from the bottom (0), top (1), left
	/// (2) or right (3).
	/// </summary>
	private static ChanceStruct<int> sides;

	private int side;

	private int count;

	private int lastCatsSaved;

	private float spawnAllyTimer;

	public LevelNightShieldsAndAlliasSpawningOnRandomSides()
		: base()
	{
	}

	static LevelNightShieldsAndAlliasSpawningOnRandomSides()
	{
		List<int> list = new List<int>();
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
		Level.index = 0;
		base.Construct();
		addBackground(Data.instance.SpriteLevelBackgroundGreen, Data.instance.SpriteLevelBackgroundWaterTemplate, 1f, 1f, false);
		// Strips run along the top and bottom, then the right and left strips fit between them.
		// FlxG.height serves as both width and height of the play area.
		addWaterZone(0f, 0f, UMath.round(FlxG.height), 50, false, false, 0f, true);
		addWaterZone(0f, (float)FlxG.height - 50f, UMath.round(FlxG.height), 50, false, false, 0f, true);
		addWaterZone((float)FlxG.height - 50f, 50f, 50, UMath.round((float)FlxG.height - 100f), false, false, 0f, true);
		addWaterZone(0f, 50f, 50, UMath.round((float)FlxG.height - 100f), false, false, 0f, true);
		autonukeTargetSpawnsShields = true;
		nukeSpawner = FlxNew.Create<NukeSpawner>(false);
		nukeSpawner.Construct();
		nukeSpawner.spawnGasBullets = false;
		nukeSpawner.spawnGasShields = true;
		nukeTankFactory = FlxNew.Create<EnemyFactory>(false);
		nukeTankFactory.Construct(typeof(NukeTankBullets), 2, 0f, false, false, 20f, null, -1000f, null);
		nukeTankFactory.infinite = true;
		enemyFactories.Add(nukeTankFactory);
		laserSubmarineFactory = FlxNew.Create<EnemyFactory>(false).Construct(typeof(LaserSubmarine), 1, 0.2f, false, false, 0f, null, -1000f, null);
		laserSubmarineFactory.infinite = true;
		enemyFactories.Add(laserSubmarineFactory);
		List<object> list = new List<object>();
		list.Add(typeof(LaserSubmarine));
		addEnemySet(list);
		if (!Level.isHardMode)
		{
			addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
			addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
		}
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		setWeather();
		// The save goal is 140 x 3 = 420 in hard mode and 280 otherwise; hard mode also skips the
		// first two waves above.
		normalDifficultyGoal = 140f;
		if (Level.isHardMode)
		{
			setGoal(Level.GOAL_SAVE_PUSSIES, normalDifficultyGoal * 3f, true, string.Empty);
		}
		else
		{
			setGoal(Level.GOAL_SAVE_PUSSIES, normalDifficultyGoal * 2f, true, string.Empty);
		}
		startLevel();
	}

	protected override void setStartDifficulty()
	{
		forcingEnemySpawnWithoutEntryTimerAllowed = false;
		if (Level.isScoreMode)
		{
			nukeTankFactory.setupInfiniteSpawn(5f, true);
			nukeTankFactory.startNumberOfEnemiesToSpawn = nukeTankFactory.numberOfEnemiesToSpawn = 2;
			laserSubmarineFactory.setupInfiniteSpawn(4.4f, true);
			nukeSpawner.nukeSpawnSpeed = 4f;
		}
		if (Level.isHardMode)
		{
			SetHardDifficulty(1.2f, 1.05f, 1.45f, 2f);
		}
		// Starting spawn speed is a fifth of levelSpawnSpeedMulti, read after any hard-mode
		// settings above.
		setStartLevelSpawningSpeed(levelSpawnSpeedMulti * 0.2f);
		setStartShootSpeedMulti(shootSpeedMulti);
		if (!Level.isScoreMode)
		{
			addSpawnMultiPerWave = 0.5f;
			addSpeedMultiPerWave = 0.1f;
		}
		else
		{
			addSpawnMultiPerWave = 0.14f;
			addSpeedMultiPerWave = 0.03f;
			laserSubmarineHealthMulti = 0.5f;
			nukeSpawner.nukeSpawnSpeed = 1f;
		}
	}

	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
		int levelsPastThree = survivalLevel - 3;
		if (survivalLevel >= 3)
		{
			// From level 3 the delays shrink geometrically: level 5 gives 0.9^2 = 0.81 and 0.94^2
			// = 0.8836 of the start delays. Below level 3 only the nuke tank delay scales, by
			// 0.9^survivalLevel.
			nukeTankFactory.infiniteFactoryDelay = nukeTankFactory.startInfiniteFactoryDelay * UMath.pow(0.9f, levelsPastThree);
			laserSubmarineFactory.infiniteFactoryDelay = laserSubmarineFactory.startInfiniteFactoryDelay * UMath.pow(0.94f, levelsPastThree);
		}
		else
		{
			nukeTankFactory.infiniteFactoryDelay = nukeTankFactory.startInfiniteFactoryDelay * UMath.pow(0.9f, survivalLevel);
		}
		// Shoot speed rises 0.25 per level through level 2, then stays at start + 0.5.
		if (survivalLevel < 3)
		{
			shootSpeedMulti = startShootSpeedMulti + (float)survivalLevel * 0.25f;
		}
		else
		{
			shootSpeedMulti = startShootSpeedMulti + 0.5f;
		}
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		if (survivalLevel == 1)
		{
			// Level 1 raises the save goal to 160 and resets progress when overdrive is used.
			setGoal(Level.GOAL_SAVE_PUSSIES, 160f, true, string.Empty);
			resetProgressWhenUseOverdrive = true;
		}
		else
		{
			resetProgressWhenUseOverdrive = false;
		}
	}

	public override void update()
	{
		// These values are set every frame before base.update, so for levels 0 to 2 they override
		// calculateDifficulty's delays. Level 2 also scales its delays with goal progress through
		// scaleclamp, with end values 6 to 5 and 5 to 3.4.
		if (survivalLevel == 0)
		{
			nukeTankFactory.numberOfEnemiesToSpawn = 1;
			nukeSpawner.nukeSpawnSpeed = 1.5f;
			nukeTankFactory.infiniteFactoryDelay = 5.25f;
			laserSubmarineFactory.infiniteFactoryDelay = 4f;
		}
		else if (survivalLevel == 1)
		{
			nukeTankFactory.numberOfEnemiesToSpawn = 2;
			nukeSpawner.nukeSpawnSpeed = 0.9f;
			nukeTankFactory.infiniteFactoryDelay = 7f;
			laserSubmarineFactory.infiniteFactoryDelay = 4f;
		}
		else if (survivalLevel == 2)
		{
			nukeTankFactory.numberOfEnemiesToSpawn = 2;
			nukeSpawner.nukeSpawnSpeed = 4f;
			nukeTankFactory.infiniteFactoryDelay = scaleclamp(getGoalProgress(), 0f, 0.9f, 6f, 5f);
			laserSubmarineFactory.infiniteFactoryDelay = scaleclamp(getGoalProgress(), 0f, 0.9f, 5f, 3.4f);
		}
		base.update();
		// count grows by each new save. If catsSaved drops, the new total is added instead, so 40
		// falling to 5 adds 5.
		if (catsSaved > lastCatsSaved)
		{
			count += catsSaved - lastCatsSaved;
		}
		else if (catsSaved < lastCatsSaved)
		{
			count += catsSaved;
		}
		lastCatsSaved = catsSaved;
		int livingAllies = game.basicAllias.countLiving();
		// The timer fills at twice elapsed time only while fewer than 30 allies live. Each update
		// spawns at most one ally per 0.03 of timer, so a built-up timer drains one ally per
		// frame.
		if (livingAllies < 30)
		{
			spawnAllyTimer += 2f * timeElapsed;
		}
		if (!(spawnAllyTimer > 0.03f))
		{
			return;
		}
		spawnAllyTimer -= 0.03f;
		// Allies enter at least 140 units from the corners, just outside the chosen edge, and swim
		// straight in to a point 80 units from that edge.
		float edgeMargin = 140f;
		float shoreDistance = 80f;
		Ally ally = game.basicAllias.recycleFromThis();
		if (!ally._constructed)
		{
			ally.Construct();
		}
		ally.reset();
		ally.isSwimmer = true;
		ally.haveSwimoutTarget = true;
		if (side == 0)
		{
			ally._x = randomRange(edgeMargin, FlxG.height - edgeMargin);
			ally._y = FlxG.height + ally.height;
			ally.targetX = ally._x;
			ally.targetY = (float)FlxG.height - shoreDistance;
		}
		else if (side == 1)
		{
			ally._x = randomRange(edgeMargin, FlxG.height - edgeMargin);
			ally._y = 0f - ally.height;
			ally.targetX = ally._x;
			ally.targetY = shoreDistance;
		}
		else if (side == 2)
		{
			ally._x = 0f - ally.width;
			ally._y = randomRange(edgeMargin, FlxG.height - edgeMargin);
			ally.targetX = shoreDistance;
			ally.targetY = ally._y;
		}
		else if (side == 3)
		{
			ally._x = FlxG.height + ally.width;
			ally._y = randomRange(edgeMargin, FlxG.height - edgeMargin);
			ally.targetX = (float)FlxG.height - shoreDistance;
			ally.targetY = ally._y;
		}
		// After more than 50 counted saves, the entry edge is redrawn and the tally restarts.
		if (count > 50)
		{
			side = sides.getRndElement(true);
			count = 0;
		}
	}
}
