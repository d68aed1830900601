/*
 * Runs the final snow boss fight. Construct swaps the spawn lists, factories and limits for empty
 * ones, then adds an AirPlane set, waves and an endless SoldierAlien factory. update spawns a
 * FinalEnemyBoss2 once secureTimer passes 2 seconds, and keeps the boss heart regenerating while
 * both exist. From survival level 2 onward, update clears added when the boss is gone, so another
 * boss is spawned. Goal progress follows the boss's destroyed percentage.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSnowFinalBoss : Level
{
    protected float spawnBossTimer = 2f;

    private FinalEnemyBoss2 bossGroup;

    protected bool added;

    protected float spawnTeslaTowerTimer;

    private float secureTimer;

    public override void Construct()
    {
        isBossLevel = true;
        index = 13;
        bossIndex = 4;
        base.Construct();
        addBackground(Data.instance.SpriteLevelBackground14, null, 1f, 1f, false);
        setWeather();
        setGoal(GOAL_KILL_BOSS, 1f, true, string.Empty);
        // The fresh lists discard anything base.Construct put into them, so only the entries added
        // below apply.
        staticEnemiesSpawnTypes = new List<List<object>>();
        enemyLimits = new List<EnemyLimit>();
        enemyFactories = new List<EnemyFactory>();
        enemiesSpawnTypes = new List<List<object>>();
        currentEnemySpawnTypes = new Chance<object>(new List<object>(), true);

        EnemyFactory eneFactory;
        List<object> list = new List<object>();
        list.Add(typeof(AirPlane));
        addEnemySet(list);
        extraSpawnSpeedMulti = 0f;
        addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
        addPeakWave(3, 1, 2f, 0.5f, true);
        addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
        addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
        addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
        addPeakWave(3, 1, 2f, 0.5f, false);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        setWeather();
        eneFactory = FlxNew.Create<EnemyFactory>(false);
        eneFactory.Construct(typeof(SoldierAlien), 36, 0.02f, true, false, 20f, null, -1000f, null);
        eneFactory.setupInfiniteSpawn(4f, true);
        enemyFactories.Add(eneFactory);

        setGoal(GOAL_KILL_BOSS, 1f, true, string.Empty);
        startLevel();
        // This is set after startLevel, so it overrides any value startLevel assigns to this
        // multiplier.
        globalSpawnSpeedMulti = 0.8f;
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        base.startNextWaveInInfiniteLevels(increaseGoalCount);
        LevelSelectionScreen.showEndingStory = true;
        // Resetting both values makes update spawn the next round's boss 2 seconds into the round.
        secureTimer = 0f;
        added = false;
        if (survivalLevel == 1)
        {
            setGoal(GOAL_KILL_BOSS, 1f, true, string.Empty);
        }
    }

    protected override void calculateBossProgression()
    {
        if (bossGroup != null)
        {
            // Until the first boss is spawned, progress stays at 0.
            currentProgressOfGoal = bossDestroyedPercentage;
        }
        else
        {
            currentProgressOfGoal = 0f;
        }
    }

    protected void SpawnBoss()
    {
        if (bossGroup != null)
        {
            bossGroup.exists = false;
        }
        FinalEnemyBoss2 finalEnemyBoss = level.spawnEnemy(typeof(FinalEnemyBoss2), false) as FinalEnemyBoss2;
        // The boss is centred horizontally and starts above the top edge by its height plus 100.
        finalEnemyBoss._x = FlxG.center;
        finalEnemyBoss.y = (float)(-(float)finalEnemyBoss.height) - 100f;
        finalEnemyBoss.realBoss = true;
        finalEnemyBoss.isBoss = true;
        bossGroup = finalEnemyBoss;
        // Setting added stops update from spawning again until it is cleared.
        added = true;
    }

    public override void update()
    {
        base.update();
        if (!added)
        {
            secureTimer += timeElapsed;
            if (secureTimer > 2f)
            {
                SpawnBoss();
            }
        }
        if (bossGroup != null && bossGroup.exists && bossGroup.heart != null && bossGroup.heart.exists)
        {
            bossGroup.heart.regenerates = true;
        }
        if ((bossGroup != null && !bossGroup.exists) || bossGroup == null)
        {
            // secureTimer is not reset here, so once it has passed 2, the next update respawns the
            // boss at once. In round 1 a destroyed boss is not replaced.
            if (survivalLevel >= 2)
            {
                added = false;
            }
        }
    }
}
