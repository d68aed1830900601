/*
 * Sets up a desert level in Construct: a background, a wave schedule with two peak waves, an
 * endless Soldier factory, two sets of plane, tank and boss-type enemies, and a
 * survive-for-seconds goal, with startLevel called last. Hard mode lengthens the survival goal,
 * raises global spawn speed and cuts health, while normal mode drops the level spawn speed
 * sharply. Each infinite-mode round shortens the Soldier factory delay and raises shooting speed,
 * and both changes compound across rounds.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelDesertPlanesTanksAliens : Level
{
    private EnemyFactory eneFactory;

    private bool isBaseSpawned;

    private float spawnCamerasTimer;

    private static ChanceStruct<int> sides = new ChanceStruct<int>(new List<int>
    {
        0,
        0,
        1,
        1,
        2,
        2,
        3,
        3
    }, true);

    private int c;

    private int side;

    private int counter2;

    private float shootBulletsTimer = 5f;

    public override void Construct()
    {
        index = 0;
        base.Construct();
        tankHealthMulti = 1.5f;
        setEnemyBoss2DifficultyToZero = true;
        addBackground(Data.instance.SpriteLevelBackgroundNew1, null, 1f, 1f, false);
        // This kill-all goal does not last: it is replaced further down by a survive-seconds goal,
        // which is the one in place when startLevel runs.
        setGoal(GOAL_KILL_ALL, 0f, true, string.Empty);
        setWeather();
        addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
        addPeakWave(3, 1, 2f, 0.5f, true);
        addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
        addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
        addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
        addPeakWave(3, 1, 2f, 0.5f, false);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        shootSpeedMulti = 0.75f;
        eneFactory = FlxNew.Create<EnemyFactory>(false);
        eneFactory.Construct(typeof(Soldier), 36, 0.02f, true, false, 20f, null, -1000f, null);
        // With infinite set, the factory keeps producing Soldiers with a delay of 4 between them;
        // each infinite round shrinks this delay.
        eneFactory.infinite = true;
        eneFactory.infiniteFactoryDelay = 4f;
        enemyFactories.Add(eneFactory);

        // Both sets hold the same four types in a different order, with BasicTank listed twice in
        // each.
        List<object> list = new List<object>();
        list.Add(typeof(ThunderPlane));
        list.Add(typeof(BasicTank));
        list.Add(typeof(BasicTank));
        list.Add(typeof(EnemyBoss2ExtRandom));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(ThunderPlane));
        list.Add(typeof(BasicTank));
        list.Add(typeof(EnemyBoss2ExtRandom));
        list.Add(typeof(BasicTank));
        addEnemySet(list);
        // The 0.4 only lasts in hard mode, because the normal-mode branch below overwrites it with
        // 0.04.
        levelSpawnSpeedMulti = 0.4f;
        normalDifficultyGoal = 20f;
        // Normal mode must survive normalDifficultyGoal, which is 20, and hard mode must survive
        // 30.
        if (!isHardMode)
        {
            setGoal(GOAL_SURVIVE_X_SECONDS, normalDifficultyGoal, true, string.Empty);
        }
        else
        {
            setGoal(GOAL_SURVIVE_X_SECONDS, 30f, true, string.Empty);
        }
        if (isHardMode)
        {
            speedMulti = 1f;
            // This multiplies rather than assigns, so the 0.8 scales whatever health multiplier is
            // already in place.
            globalHealthMulti *= 0.8f;
            globalSpawnSpeedMulti = 1.4f;
            kamikazeSoldiersReleaseBullets = true;
        }
        else
        {
            levelSpawnSpeedMulti = 0.04f;
        }
        if (isSurvival)
        {
            eneFactory.infiniteFactoryDelay = 4f;
        }
        startLevel();
    }
    
    private void spawnBase()
    {
        EnemyBaseSpawner enemyBaseSpawner = spawnEnemy(typeof(EnemyBaseSpawner), true) as EnemyBaseSpawner;
        enemyBaseSpawner.difficulty = 0f;
        isBaseSpawned = true;
    }

    public override void update()
    {
        base.update();
        if (isHardMode)
        {
            // The flag is reapplied every frame after base.update, so in hard mode it is set again
            // even if something cleared it during the frame.
            kamikazeSoldiersReleaseBullets = true;
        }
    }

    protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
    {
        base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        base.startNextWaveInInfiniteLevels(increaseGoalCount);
        // On the first survival round the goal becomes 14 propeller kills, and the value is the
        // same in both modes.
        if (survivalLevel == 1)
        {
            if (isHardMode)
            {
                setGoal(GOAL_KILL_WITH_PROPELLERS, 14f, true, string.Empty);
            }
            else
            {
                setGoal(GOAL_KILL_WITH_PROPELLERS, 14f, true, string.Empty);
            }
        }
        // Both changes compound per round. From 4, the delay goes to 3.4 and then 2.89. From the
        // 0.75 set in Construct, the shoot multiplier goes to 0.91 and then 1.07.
        eneFactory.infiniteFactoryDelay *= 0.85f;
        shootSpeedMulti += 0.16f;
    }

    public override void enemyKilledSignal(Enemy enemy)
    {
        base.enemyKilledSignal(enemy);
    }
}
