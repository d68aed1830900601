/*
 * Side mission with only nuke tanks, scored against a kill goal of 12 that replaces the initial
 * score goal once startLevel has run. enemyKilledSignal counts only kills by explosion: a full
 * point for a non-soldier and 0.2 for a soldier. Round 1 of infinite play switches the goal to
 * collecting 180 powerups.
 */
using System.Collections.Generic;

public class LevelJungleSideMissionNukeTrucksOnly : Level
{
	public LevelJungleSideMissionNukeTrucksOnly()
	{
	}

	public override void Construct()
	{
		index = 3;
		base.Construct();
		addBackground(Data.instance.SpriteLevelBackground4, Data.instance.SpriteLevelWaterBackground4, 1f, 1f, false);
		addWaterZone(96f, 64f, 384, 96, false, false, 0f, false);
		addWaterZone(96f, 416f, 384, 96, false, false, 0f, false);
		setGoal(GOAL_SCORE, 50000f, true, string.Empty);
		setWeather();
		List<object> list = new List<object>();
		list.Add(typeof(NukeTank));
		addEnemySet(list);
		addWave(8f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
		addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
		addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
		startLevel();
		setGoal(GOAL_KILL_ALL, 12f, true, string.Empty);
	}

	protected override void setStartDifficulty()
	{
		// Nuke tanks start at 40% health.
		nukeTankHealthMulti = 0.4f;
		setStartLevelSpawningSpeed(1f);
		globalSpawnSpeedMulti = 1f;
		addSpawnMultiPerWave = 0.2f;
		addSpeedMultiPerWave = 0.08f;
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
			setGoal(GOAL_COLLECT_POWERUPS, 180f, true, string.Empty);
		}
	}

	public override void update()
	{
		// Set to 10 every frame before base.update runs, so base.update always sees that value.
		sinceLastInstantSpawnWhenEmptyScreenTimer = 10f;
		base.update();
	}

	public override void enemyKilledSignal(Enemy enemy)
	{
		if (enemy.deathType == Tags.EXPLOSION)
		{
			if (!enemy.isSoldier)
			{
				enemiesKilled++;
			}
			else
			{
				enemiesKilled += 0.2f;
			}
		}
	}

	public override void onGoalCompleted()
	{
	}
}
