/*
 * Runs a night side mission where only PoisonNukeTank pairs spawn, each releasing 12 gas per
 * spawn, while an airplane factory spawns endlessly over a background with two water zones. The
 * addWaterZone override trims both zones before the base creates them. update forces the
 * empty-screen instant-spawn timer to 10 every frame, and kills only add to enemiesKilled.
 */
using System.Collections.Generic;

public class LevelNightSideMissionPoisonTrucksOnly:Level
{
	private EnemyFactory airplaneFactory;

	public LevelNightSideMissionPoisonTrucksOnly()
		: base()
	{
	}

	public override void Construct()
	{
		Level.index = 3;
		base.Construct();
		poisonNukeTrucksGasCountPerSpawn = 12;
		addBackground(Data.instance.SpriteLevelBackground4, Data.instance.SpriteLevelWaterBackground4, 1f, 1f, false);
		addWaterZone(96f, 64f, 384, 96, false, false, 0f, false);
		addWaterZone(96f, 416f, 384, 96, false, false, 0f, false);
		setGoal(Level.GOAL_SCORE, 50000f, true, string.Empty);
		setWeather();
		List<object> list = new List<object>();
		list.Add(typeof(PoisonNukeTank));
		list.Add(typeof(PoisonNukeTank));
		addEnemySet(list);
		airplaneFactory = FlxNew.Create<EnemyFactory>(false);
		airplaneFactory.Construct(typeof(AirPlane), 1, 0.02f, true, false, 50f, null, -1000f, null);
		airplaneFactory.setupInfiniteSpawn(4f, true);
		enemyFactories.Add(airplaneFactory);
		addWave(8f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		startLevel();
		// A kill goal of 12 is set after startLevel; survival level 1 switches to collecting 180
		// powerups.
		setGoal(Level.GOAL_KILL_ALL, 12f, true, string.Empty);
	}

	protected override void setStartDifficulty()
	{
		addSpawnMultiPerWave = 0.2f;
		addSpeedMultiPerWave = 0.08f;
		setStartLevelSpawningSpeed(2.5f);
		globalSpawnSpeedMulti = 1f;
	}

	protected override void calculateDifficulty()
	{
		base.calculateDifficulty();
	}

	protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
	{
		base.startNextWaveInInfiniteLevels(increaseGoalCount);
		if (survivalLevel == 1)
		{
			setGoal(Level.GOAL_COLLECT_POWERUPS, 180f, true, string.Empty);
		}
	}

	public override void update()
	{
		sinceLastInstantSpawnWhenEmptyScreenTimer = 10f;
		base.update();
	}

	protected override WaterZone addWaterZone(float x, float y, int w, int h, bool centerByX = false, bool centerByY = false, float angle = 0f, bool cutHole = false)
	{
		// Zones above y 200 lose 30 from their bottom, and lower zones lose 30 from their top.
		// Width drops by 6 and cutHole is forced false, so (96, 416, 384, 96) becomes (96, 446,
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

	public override void enemyKilledSignal(Enemy enemy)
	{
		// Counts the kill without calling the base handler.
		enemiesKilled++;
	}

	public override void onGoalCompleted()
	{
	}
}
