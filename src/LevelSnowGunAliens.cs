/*
 * Sets up a snow level against EnemyBoss2ExtGuns only, with seven waves and a kill-all goal of 26.
 * Health and speed are slightly reduced and spawn speed is slightly raised before the level
 * starts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSnowGunAliens : Level
{
    private float spawnCamerasTimer;

    private int cameraCounter;

    private int spawnPeakCamerasCounter = 2;

    public override void Construct()
    {
        index = 2;
        base.Construct();
        // Entry-timer-free forced spawning is disabled before the waves are added.
        forcingEnemySpawnWithoutEntryTimerAllowed = false;
        index = 2;
        indexName = 22;
        addBackground(Data.instance.SpriteLevelBackgroundNew5, null, 1f, 1f, false);
        setGoal(GOAL_KILL_ALL, 0f, true, string.Empty);
        setWeather();
        addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
        addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
        addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
        addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        List<object> list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtGuns));
        addEnemySet(list);
        normalDifficultyGoal = 26f;
        // This goal of 26 replaces the kill-all goal of 0 set above.
        setGoal(GOAL_KILL_ALL, normalDifficultyGoal, true, string.Empty);
        setNormalDifficulty();
        // These are set after setNormalDifficulty, so they apply on top of its values; speedMulti
        // is scaled rather than replaced.
        healthMulti = 0.9f;
        levelSpawnSpeedMulti = 1.1f;
        speedMulti *= 0.8f;
        startLevel();
    }

    public override void update()
    {
        base.update();
    }

    protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
    {
        base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        // Always passes true, regardless of the argument.
        base.startNextWaveInInfiniteLevels(true);
        if (survivalLevel == 1)
        {
            setGoal(GOAL_KILL_WITH_PROPELLERS, 20f, true, string.Empty);
        }
    }

    /// <summary>
    /// The method is left empty, so the base goal-completion handling does not run for this level.
    /// </summary>
    public override void onGoalCompleted()
    {
    }
}
