/*
 * Runs a snow level scored on destroying Tesla towers (killingTowersOnlyCounts). Construct adds
 * waves whose spawn speeds the addWave override raises by 10 percent, an endless NukeTank factory
 * and three enemy sets, then sets a kill-all goal of 18, or 24 in hard mode, after startLevel.
 * update keeps towers coming, and they come faster the fewer are alive. calculateDifficulty
 * tightens spawn speed and the nuke factory delay from survival level 3, and nudges spawn speed on
 * rounds 1 and 2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSnowNukesAndTowers : Level
{
    private EnemyFactory nukeTanksFactory;

    protected float spawnTeslaTowerTimer;

    private float spawnCamerasTimer;

    private int cameraCounter;

    private int spawnPeakCamerasCounter = 2;

    public override void Construct()
    {
        index = 8;
        // The flag is assigned both before and after base.Construct, so it is true during that
        // call and after it.
        isTowersDestroyingLevel = true;
        base.Construct();
        isTowersDestroyingLevel = true;
        killingTowersOnlyCounts = true;
        addBackground(Data.instance.SpriteLevelBackgroundGreen, null, 1f, 1f, false);
        setGoal(GOAL_KILL_ALL, 0f, true, string.Empty);
        setWeather();
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
        addPeakWave(2, 1, 2f, 0.5f, false);
        addWave(3f, 2f, 0.6f, 0.9f, 1, 0, 1f);
        addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
        addWave(3f, 2f, 0.7f, 1f, 1, 0, 1f);
        addPeakWave(3, 1, 2f, 0.5f, false);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        nukeTanksFactory = FlxNew.Create<EnemyFactory>(false);
        // The factory is constructed for NukeTank, then switched to endless spawning with a delay
        // of 2 that calculateDifficulty later shrinks.
        nukeTanksFactory.Construct(typeof(NukeTank), 1, 0.3f, false, false, 20f, null, -1000f, null);
        nukeTanksFactory.setupInfiniteSpawn(2f, true);
        enemyFactories.Add(nukeTanksFactory);

        List<object> list = new List<object>();
        list.Add(typeof(EnemyBoss2Ext));
        list.Add(typeof(NukeTank));
        list.Add(typeof(EnemyBoss2Ext));
        list.Add(typeof(EnemyBoss2Ext));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(EnemyBoss2Ext));
        list.Add(typeof(EnemyBoss2Ext));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(NukeTank));
        list.Add(typeof(NukeTank));
        addEnemySet(list);
        startLevel();
        // These goals come after startLevel, so they replace the kill-all goal of 0 set earlier.
        if (isHardMode)
        {
            setGoal(GOAL_KILL_ALL, 24f, true, string.Empty);
        }
        else
        {
            setGoal(GOAL_KILL_ALL, 18f, true, string.Empty);
        }
    }

    protected override void setStartDifficulty()
    {
        kamikazeSoldiersReleaseBullets = true;
        nukeTankHealthMulti = 0.05f;
        if (isHardMode)
        {
            SetHardDifficulty(1.2f, 1.05f, 1.45f, 2f);
        }
        // The very low nuke tank health multiplier and bullet-releasing kamikazes are set here,
        // before the spawning speed.
        setStartLevelSpawningSpeed(0.4f);
    }

    protected override void calculateDifficulty()
    {
        base.calculateDifficulty();
        if (survivalLevel >= 3)
        {
            int levelsPastThree = survivalLevel - 3;
            // Example at survival level 5: levelsPastThree is 2, so spawn speed is
            // startLevelSpawnSpeed + 0.6. The nuke delay becomes 0.8836 of its start, about 1.77
            // from a start of 2.
            levelSpawnSpeedMulti = startLevelSpawnSpeed + levelsPastThree * 0.3f;
            nukeTanksFactory.infiniteFactoryDelay = nukeTanksFactory.startInfiniteFactoryDelay * UMath.pow(0.94f, levelsPastThree);
        }
        // These run after the base calculation, so round 1 is one step faster and round 2 one step
        // slower than the computed value.
        if (survivalLevel == 1)
        {
            levelSpawnSpeedMulti++;
        }
        if (survivalLevel == 2)
        {
            levelSpawnSpeedMulti--;
        }
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        base.startNextWaveInInfiniteLevels(true);
        if (survivalLevel == 1)
        {
            dontAutoSetGoalText = false;
            setGoal(GOAL_SURVIVE_X_SECONDS, 16f, true, string.Empty);
        }
        else
        {
            resetProgressWhenUseOverdrive = false;
        }
    }

    protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f, float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1f)
    {
        // An end speed of -1 means none and stays unscaled. A wave given (3, 1, 1, 1.6) becomes
        // start 1.1 and end 1.76.
        if (endSpawnSpeed != -1f)
        {
            endSpawnSpeed *= 1.1f;
        }
        base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed * 1.1f, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
    }

    public override void update()
    {
        base.update();
        // The tower timer does not advance while spawning is disabled.
        if (!isSpawningEnabled)
        {
            return;
        }
        if (game.levelStarted && !levelCompleted)
        {
            int livingTowerCount = 0;
            for (int i = 0; i < game.teslaTowers.members.Count; i++)
            {
                TeslaTower teslaTower = game.teslaTowers.members[i];
                if (teslaTower != null && teslaTower.exists)
                {
                    livingTowerCount++;
                }
            }
            // The timer rate is 3, 2 or 1 per second for 0, 1 or 2 living towers, so a tower comes
            // after about 0.67, 1 or 2 seconds. With three or more towers alive, the timer stops
            // growing but keeps its value.
            if (livingTowerCount == 0)
            {
                spawnTeslaTowerTimer += 3f * timeElapsed;
            }
            else if (livingTowerCount == 1)
            {
                spawnTeslaTowerTimer += 2f * timeElapsed;
            }
            else if (livingTowerCount == 2)
            {
                spawnTeslaTowerTimer += 1f * timeElapsed;
            }
            if (spawnTeslaTowerTimer >= 2f)
            {
                spawnTeslaTowerTimer = 0f;
                TeslaTower anchorTower = null;
                // The loop runs once and the anchor is the tower just spawned, so that tower is
                // shifted 20 units in a random direction from its own spawn point.
                for (int j = 0; j < 1; j++)
                {
                    TeslaTower spawnedTower = level.spawnEnemy(typeof(TeslaTower), true) as TeslaTower;
                    if (j == 0)
                    {
                        anchorTower = spawnedTower;
                    }
                    float shiftAngle = UMath.random(360f);
                    spawnedTower._x = anchorTower._x + lengthdir_x(20f, shiftAngle);
                    spawnedTower._y = anchorTower._y + lengthdir_y(20f, shiftAngle);
                }
            }
        }
    }
}
