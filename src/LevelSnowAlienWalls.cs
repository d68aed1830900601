/*
 * A snow level with random EnemyBoss2ExtRandom enemies, an infinite SoldierAlien factory and a
 * ThunderPlane spawned every 6 to 10 seconds. calculateDifficulty raises the shoot speed each wave
 * and, from wave 3, adds soldiers. startNextWaveInInfiniteLevels switches the goal after the first
 * wave.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelSnowAlienWalls : Level
{
    private EnemyFactory alienSoldiersFactory;

    public LevelSnowAlienWalls()
            : base()
    {
    }

    static ChanceStruct<int> sides = new ChanceStruct<int>(new List<int>()
    {
        0, 0, 1, 1, 2, 2, 3, 3
    }, false);

    private int side = 0;
    private int count = 0;
    private int lastCatsSaved;

    public override void Construct()
    {
        Level.index = 0;
        base.Construct();

        addBackground(Data.instance.SpriteLevelBackgroundNew1, Data.instance.SpriteLevelBackgroundWaterTemplate, 1.0f, 1.0f, false);

        List<object> enemySetList = new List<object>();
        enemySetList.Add(typeof(EnemyBoss2ExtRandom));
        addEnemySet(enemySetList);

        alienSoldiersFactory = FlxNew.Create<EnemyFactory>(false);
        alienSoldiersFactory.Construct(typeof(SoldierAlien), 36, 0.02f, true, false, 20);
        alienSoldiersFactory.setupInfiniteSpawn(4, true);
        enemyFactories.Add(alienSoldiersFactory);

        if (Level.isHardMode)
        {
            // Hard mode raises the soldier batch from 36 to 60.
            alienSoldiersFactory.numberOfEnemiesToSpawn = 60;
        }

        //add 7 waves with the speed of the first level
        addWave(3, 1, 1.0f, 1.6f);
        addPeakWave(3, 1, 2, 0.5f, true);
        addWave(5, 2, 0.6f, 0.9f);
        addWave(3, 3, 1.5f, -1);
        addWave(6, 2, 0.7f, 1f);
        addPeakWave(3, 1, 2, 0.5f, false);
        addWave(3, 3, 2f, -1);
        addWave(7, 2, 0.9f, 1.2f);
        addWave(3, 3, 2f, -1);
        setWeather();

        normalDifficultyGoal = 30;
        setGoal(Level.GOAL_KILL_WITH_PROPELLERS, normalDifficultyGoal);
        startLevel();
    }

    /**
     * Changes some settings based on if it is new game or coming from a chalenge
     */
    protected override void setStartDifficulty()
    {
        addSpawnMultiPerWave = 0.5f;
        addSpeedMultiPerWave = 0.1f;

        levelSpawnSpeedMulti = 1;

        setStartShootSpeedMulti(shootSpeedMulti);

        // Score mode replaces the steep per-wave ramps with much gentler ones.
        if (Level.isScoreMode)
        {
            addSpawnMultiPerWave = 0.07f;
            addSpeedMultiPerWave = 0.01f;
        }
    }

    // this is called at the beginning of each new wave, it gets the wave number and modifies: enemyBulletSpeedMultiplyer, enemySpawnSpeedMultiplyer
    protected override void calculateDifficulty()
    {
        base.calculateDifficulty();

        if (level.survivalLevel < 3)
        {
            // The shoot-speed bonus is 0.25 per level below 3 and 0.1 per level from 3. For
            // example, level 2 gives +0.5 and level 3 gives +0.3.
            shootSpeedMulti = startShootSpeedMulti + 0.25f * survivalLevel;
        }
        else
        {
            shootSpeedMulti = startShootSpeedMulti + 0.1f * survivalLevel;

            // From wave 3 the soldier batch grows by 8 per level from its starting count, for
            // example +16 at level 5.
            alienSoldiersFactory.numberOfEnemiesToSpawn = alienSoldiersFactory.startNumberOfEnemiesToSpawn + 8 * (survivalLevel - 3);
        }
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        base.startNextWaveInInfiniteLevels(increaseGoalCount);

        if (survivalLevel == 1)
        {
            // On hard mode the second wave asks for 40 kills, with progress reset when overdrive
            // is used; later waves turn that reset off.
            if (Level.isHardMode)
            {
                setGoal(Level.GOAL_KILL_ALL, 40);
                resetProgressWhenUseOverdrive = true;
            }
            else
                setGoal(Level.GOAL_DEFLECT_BULLETS, 60);
        }
        else
            resetProgressWhenUseOverdrive = false;
    }

    float spawnAllyTimer = 6;
    public override void update()
    {
        base.update();

        spawnAllyTimer -= timeElapsed;
        if (spawnAllyTimer < 0)
        {
            // The next ThunderPlane is scheduled a random 6 to 10 s later, and the first one comes
            // after 6 s.
            spawnAllyTimer = randomRange(6, 10);
            Enemy enemy = level.spawnEnemy(typeof(ThunderPlane));
        }
    }
}
