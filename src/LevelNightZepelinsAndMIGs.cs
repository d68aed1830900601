/*
 * A level that mixes Chinooks and MIGs from enemy sets with an infinitely spawning Zepelin
 * factory, and adds PoisonNukeTanks on its own timer in update. spawnEnemyFinal turns each Chinook
 * spawn into a small formation. The formation grows with survivalLevel through chinookCounter,
 * which calculateDifficulty raises at the start of later waves and every spawn increments. From
 * the second survival wave onward, the goal becomes deflecting 300 bullets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelNightZepelinsAndMIGs : Level
{
    private EnemyFactory zepelinFactory;
    private int count = 0;
    private float spawnCamerasTimer = 0;
    /// <summary>
    /// Counts down the tank spawn cycles; every fourth cycle is a larger peak.
    /// </summary>
    private int spawnPeakCamerasCounter = 4;
    private int chinookCounter = 0;
    /// <summary>
    /// Rate at which the tank timer drains each second; score mode lowers it to 0.05.
    /// </summary>
    private float nukeTankSpawnSpeed = 0.3f;

    public LevelNightZepelinsAndMIGs()
            : base()
    {
    }

    static ChanceStruct<int> chinookCounterChance = new ChanceStruct<int>(new List<int>()
    {
        3, 3, 4, 5, 6
    }, true);
    public override void Construct()
    {
        Level.index = 0;
        base.Construct();
        addBackground(Data.instance.SpriteLevelBackgroundNew5, null, 1.0f, 1.0f, false);
        setWeather();

        //add 7 waves with the speed of the first level
        addWave(3, 1, 1.0f, 1.6f);
        addWave(5, 2, 0.6f, 0.9f);
        addWave(3, 3, 1.5f, -1);
        addWave(6, 2, 0.7f, 1f);
        addWave(3, 3, 2f, -1);
        addWave(7, 2, 0.9f, 1.2f);
        addWave(3, 3, 2f, -1);

        addEnemySet(new List<object>() { typeof(Chinook), typeof(MIG), typeof(Chinook), });
        addEnemySet(new List<object>() { typeof(MIG), typeof(Chinook), typeof(Chinook), });
        addEnemySet(new List<object>() { typeof(Chinook), typeof(MIG), typeof(Chinook), });

        zepelinFactory = FlxNew.Create<EnemyFactory>(false);
        zepelinFactory.Construct(typeof(Zepelin), 2, 0.25f);
        zepelinFactory.setupInfiniteSpawn(6, true);
        // Zepelins spawned by this factory get a quarter of their health.
        zepelinFactory.healthMulti = 0.25f;
        enemyFactories.Add(zepelinFactory);

        setGoal(Level.GOAL_KILL_ALL, 20);
        startLevel();
    }

    /**
     * Changes some settings based on if it is new game or coming from a chalenge
     */
    protected override void setStartDifficulty()
    {
        addSpawnMultiPerWave = 0.09f;
        addSpeedMultiPerWave = 0.02f;

        tempHealthMulti = 0.5f;
        setStartLevelSpawningSpeed(levelSpawnSpeedMulti + 0.1f);

        setStartShootSpeedMulti(shootSpeedMulti);

        if (Level.isScoreMode)
        {
            nukeTankHealthMulti = 20;
            nukeTankSpawnSpeed = 0.05f;
        }
    }

    // this is called at the beginning of each new wave, it gets the wave number and modifies: enemyBulletSpeedMultiplyer, enemySpawnSpeedMultiplyer
    protected override void calculateDifficulty()
    {
        base.calculateDifficulty();

        int value = survivalLevel - 3;

        if (survivalLevel >= 3)
        {
            // From wave 3, chinookCounter is reset to 6 per level above 3. For example,
            // survivalLevel 5 gives 12, which adds floor(12/4) = 3 Chinooks to each formation.
            chinookCounter = (survivalLevel - 3) * 6;
            shootSpeedMulti = startShootSpeedMulti + 0.4f;
        }
        else
        {
            shootSpeedMulti = startShootSpeedMulti + survivalLevel * 0.2f;
        }
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        base.startNextWaveInInfiniteLevels(increaseGoalCount);

        if (survivalLevel == 1)
            setGoal(Level.GOAL_DEFLECT_BULLETS, 300);
    }

    public override void update()
    {
        base.update();
        if (!this.isSpawningEnabled)
            return;
        // The timer drains at 0.3 per second by default. A normal refill is 6 × 0.9 = 5.4, about
        // 18 s, shrinking toward 6 × 0.45 = 2.7, about 9 s, near full progress.
        spawnCamerasTimer -= nukeTankSpawnSpeed * timeElapsed;
        if (spawnCamerasTimer < 0)
        {
            spawnCamerasTimer = 6 * scaleclamp(getGoalProgress(), 0, 0.9f, 0.9f, 0.45f);

            spawnPeakCamerasCounter--;
            int counter = 2;
            bool cameraFromMiddle = false;
            float camerasYPosition = FlxG.height * 0.64f;
            // Every fourth cycle spawns four tanks instead of two and uses a fixed 8-unit refill,
            // about 26.7 s at the default rate.
            if (spawnPeakCamerasCounter == 0)
            {
                spawnPeakCamerasCounter = 4;
                spawnCamerasTimer = 8;
                counter = 4;
                camerasYPosition = FlxG.center;
                cameraFromMiddle = true;
            }

            float multiRotation = (UMath.random()) * 360.0f;
            for (int i = 0; i < counter; i++)
            {
                PoisonNukeTank e = level.spawnEnemy(typeof(PoisonNukeTank)) as PoisonNukeTank;
                e.difficulty = 0;
            }
        }
    }

    protected override void addWave(float goalValue, float maxEnemiesLimit, float startSpawnSpeed = 1, float endSpawnSpeed = -1, int spawnNumberAtOnce = 1, int goalType = 0, float pauseLength = 1)
    {
        // Both spawn speeds are raised by 10%, except an end speed of -1, which is passed through
        // unchanged.
        if (endSpawnSpeed != -1)
            endSpawnSpeed *= 1.1f;
        base.addWave(goalValue, maxEnemiesLimit, startSpawnSpeed * 1.1f, endSpawnSpeed, spawnNumberAtOnce, goalType, pauseLength);
    }

    protected override void spawnEnemyFinal(Type enemyType2)
    {
        float multiRotation = (UMath.random()) * 360.0f;

        Enemy previousEnemy = null;

        int counter = 1;

        float multiSpeed = 0.5f;

        if (enemyType2 == typeof(Chinook))
        {
            // A Chinook formation counts 3 to 6 from the table, plus one per four chinookCounter,
            // plus 4 more on survival wave 1.
            counter = chinookCounterChance.getRndElement() + UMath.floor(chinookCounter / 4);
            if (survivalLevel == 1)
                counter += 4;
        }

        // chinookCounter rises on every spawn of any type, so MIG spawns also enlarge later
        // Chinook formations.
        chinookCounter++;

        int enemyGroupIndex = Enemy.increaseAndGetGroupEnemyIndex();

        for (int i = 0; i < counter; i++)
        {
            Enemy enemy = spawnEnemy(enemyType2);

            float offsetDist = 70;
            // Each enemy is first pushed 70 px along its angle toward the screen center.
            float angle = enemy.angleTowards(FlxG.center, FlxG.center);
            enemy.x += lengthdir_x(offsetDist, angle);
            enemy.y += lengthdir_y(offsetDist, angle);
            
            // Health is startHealth × 0.75, scaled by 1 up to 1.3 as survivalLevel goes from 4 to
            // 8.
            enemy.health = enemy.startHealth * 1.5f * multiSpeed * scaleclamp(survivalLevel, 4, 8, 1, 1.3f);

            enemy.enemyGroupIndex = enemyGroupIndex;

            enemy.spawnPoint.zoneWidthAdd = enemy.spawnPoint.zoneHeightAdd = 100;

            if (enemy != null)
            {
                // Every formation member counts toward the wave, so a large formation can finish
                // the wave partway through.
                waveFinished = wave.signalEnemySpawn(enemy);
                if (waveFinished)
                    selectNextWave();
            }
            
            enemy.ammoSpawnNumber = 2;

            if (previousEnemy != null)
            {
                // Followers sit within ±63 px of the previous enemy and copy its angle and speed,
                // so the group flies as one formation.
                enemy._x = previousEnemy._x + randomRange(offsetDist * 0.90f, -offsetDist * 0.90f);
                enemy._y = previousEnemy._y + randomRange(offsetDist * 0.90f, -offsetDist * 0.90f);
                enemy.direction = enemy.angle = previousEnemy.angle;
                enemy.setVelocity(previousEnemy.speed, enemy.direction);
            }

            previousEnemy = enemy;
        }
    }
}
