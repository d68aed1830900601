/*
 * Runs a snow turret level where tesla towers keep respawning and release fire gas when destroyed,
 * alongside shielded bosses and a random boss set. Construct builds nine waves (two of them peak
 * waves), an endless factory of shielded bosses, and a goal of 30 where only tower kills count,
 * then tunes health and spawn speed by mode. Each update, while spawning is enabled, fills a timer
 * whose rate depends on the number of live towers and spawns a new tower when it reaches 2. From
 * survival level 1, kills of any kind count toward a goal of 20, and firing resets progress.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LevelSnowTurrets : Level
{
    private EnemyFactory eneFactory2;
    private EnemyFactory eneFactory;
    private bool isBaseSpawned;
    private float spawnCamerasTimer;
    private static ChanceStruct<int> sides;
    private int c;
    private int side;
    private int counter2;
    private float spawnTeslaTowerTimer;
    private float shootBulletsTimer = 5f;

    public LevelSnowTurrets()
    {
    }

    static LevelSnowTurrets()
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
        // Builds the side pool with each side 0–3 entered twice, created with the flag true.
        sides = new ChanceStruct<int>(list, true);
    }

    public override void Construct()
    {
        setFireSkinToAlarmTower = true;
        Level.index = 0;
        base.Construct();
        // Set right after base.Construct so every tank in this level gets 1.5 times its health.
        tankHealthMulti = 1.5f;
        addBackground(Data.instance.SpriteLevelBackgroundNew1, null);
        setGoal(Level.GOAL_KILL_ALL, 0f);
        setWeather();
        addWave(3f, 1f, 1f, 1.6f);
        addPeakWave(3, 1, 2f, 0.5f, true);
        addWave(5f, 2, 0.6f, 0.9f);
        addWave(3f, 3, 1.5f);
        addWave(6f, 2, 0.7f, 1.0f);
        addPeakWave(3, 1, 2f, 0.5f);
        addWave(3f, 3, 2f);
        addWave(7f, 2, 0.9f, 1.2f);
        addWave(3f, 3, 2f);
        shootSpeedMulti = 0.75f;
        eneFactory = FlxNew.Create<EnemyFactory>();
        // Sends three shielded bosses per spawn endlessly, with a delay of 6 between spawns.
        eneFactory.Construct(typeof(EnemyBoss2ExtShields), 3, 0.02f, true, false, 20.0f, null, -1000f, null); 
        eneFactory.infinite = true;
        eneFactory.infiniteFactoryDelay = 6f; 
        enemyFactories.Add(eneFactory);
        var list2 = new List<object> {typeof(EnemyBoss2ExtRandom3)};
        addEnemySet(list2);
        normalDifficultyGoal = 20f;
        killingTowersOnlyCounts = true;
        // The goal is 30 tower kills; killingTowersOnlyCounts keeps other kills from counting.
        setGoal(Level.GOAL_KILL_ALL, 30f);

        if (Level.isHardMode)
        {
            speedMulti = 1f;
            globalHealthMulti *= 0.8f;
            globalSpawnSpeedMulti = 1.4f;
            kamikazeSoldiersReleaseBullets = true;
        }
        else
        {
            levelSpawnSpeedMulti = 0.04f;
        }

        // Assigned after the mode branch, so both modes start at a level spawn multiplier of 3.
        levelSpawnSpeedMulti = 3f;
        startLevel();
    }

    /// <summary>
    /// Spawns an enemy base spawner at difficulty 0 and marks the base as present.
    /// </summary>
    private void spawnBase()
    {
        var spawner = spawnEnemy(typeof(EnemyBaseSpawner)) as EnemyBaseSpawner;
        spawner.difficulty = 0f;
        isBaseSpawned = true;
    }

    public override void update()
    {
        base.update();
        // Re-applied every frame after base.update, so hard mode keeps kamikaze soldiers releasing
        // bullets.
        if (Level.isHardMode)
        {
            kamikazeSoldiersReleaseBullets = true;
        }

        // With spawning disabled the method returns here, and the tower timer does not advance.
        if (!isSpawningEnabled)
        {
            return;
        }

        if (game.levelStarted && !levelCompleted)
        {
            var cnt = 0;
            for (var i = 0; i < game.teslaTowers.members.Count; i++)
            {
                var teslaTower = game.teslaTowers.members[i];
                if (teslaTower != null && teslaTower.exists)
                {
                    cnt++;
                }
            }

            // With 0 live towers the timer reaches 2 in about 0.67 s; with 1 tower, in 1 s; with 2
            // towers, in 2 s. With 3 or more towers it does not fill, so no new towers spawn.
            var delayMax = 2f;
            if (cnt == 0)
            {
                spawnTeslaTowerTimer += 3f * timeElapsed;
            }
            else if (cnt == 1)
            {
                spawnTeslaTowerTimer += 2f * timeElapsed;
            }
            else if (cnt == 2)
            {
                spawnTeslaTowerTimer += 1f * timeElapsed;
            }

            if (spawnTeslaTowerTimer >= delayMax)
            {
                spawnTeslaTowerTimer = 0f;
                TeslaTower teslaTower2 = null;
                // Runs once, placing the new tower at a random angle 20 units from its own spawn
                // point.
                for (var i = 0; i < 1; i++)
                {
                    var teslaTower = spawnEnemy(typeof(TeslaTower)) as TeslaTower;
                    if (i == 0)
                    {
                        teslaTower2 = teslaTower;
                    }

                    var angle = UMath.random(360f);
                    teslaTower._x = teslaTower2._x + lengthdir_x(20f, angle);
                    teslaTower._y = teslaTower2._y + lengthdir_y(20f, angle);
                }
            }
        }
    }

    /// <summary>
    /// Passes every argument unchanged to the base version.
    /// </summary>
    protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1f,
        float endSpawnSpeed = -1f, int spawnNumberAtOnce = 1,
        int goalType = 0, float pauseLength = 1f)
    {
        base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed, endSpawnSpeed, spawnNumberAtOnce, goalType,
            pauseLength);
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        // Always passes true, whatever argument the caller gave.
        base.startNextWaveInInfiniteLevels(true);
        if (survivalLevel == 1)
        {
            setGoal(Level.GOAL_KILL_ALL, 20f);
            killingTowersOnlyCounts = false;
            // Only at survival level 1 does firing reset goal progress; later levels clear this
            // flag.
            resetProgressWhenShooting = true;
        }
        else
        {
            resetProgressWhenShooting = false;
        }
    }

    public override void enemyKilledSignal(Enemy enemy)
    {
        if (enemy is TeslaTower)
        {
            var teslaTower = enemy as TeslaTower;
            // Releases 14 pooled fire gases at the dead tower's position, each sent at speed 300
            // toward half the screen height on both axes. A gas is constructed only on its first
            // use.
            for (var i = 0; i < Mathf.FloorToInt(14f); i++)
            {
                var fireGas = game.fireGases.recycleFromThis(0);
                if (!fireGas._constructed)
                {
                    fireGas.Construct();
                }

                fireGas.reset();
                fireGas._x = teslaTower._x;
                fireGas._y = teslaTower._y;
                fireGas.setVelocity(300f, fireGas.angleTowards(FlxG.height * 0.5f, FlxG.height * 0.5f));
            }
        }

        base.enemyKilledSignal(enemy);
    }
}
