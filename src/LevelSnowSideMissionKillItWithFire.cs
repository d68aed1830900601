/*
 * Runs a snow side mission that scores by destroying tesla towers, which this level keeps
 * respawning and which burst into fire gas when killed. Construct sets up water, a single boss
 * set, an endless nuke-tank factory and six waves, and calls startLevel before switching the goal
 * to 18 tower kills. Each update spawns a new tower whenever a timer fills; the fewer towers
 * alive, the faster it fills. In infinite play, calculateDifficulty shortens the nuke-tank delay
 * as survivalLevel rises, and survival level 1 switches to a power-up goal.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class LevelSnowSideMissionKillItWithFire : Level
{
    private EnemyFactory nukeTanksFactory;

    private float spawnTeslaTowerTimer;

    public LevelSnowSideMissionKillItWithFire()
    {
    }

    public override void Construct()
    {
        Level.index = 3;
        // Set before base.Construct so the base setup sees the fire skin flag.
        setFireSkinToAlarmTower = true;
        base.Construct();
        addBackground(Data.instance.SpriteLevelBackgroundNew1, Data.instance.SpriteLevelBackgroundWaterTemplate, 1f,
            1f);
        addWaterZone(96f, 64f, 384, 96);
        addWaterZone(96f, 416f, 384, 96);
        setGoal(Level.GOAL_SCORE, 50000f);
        setWeather();
        var list = new List<object> {typeof(EnemyBoss2ExtRandom5)};
        addEnemySet(list);
        // Nuke tanks come from their own endless factory, separate from the waves and the boss
        // set.
        nukeTanksFactory = FlxNew.Create<EnemyFactory>();
        nukeTanksFactory.Construct(typeof(NukeTank), 1, 0.1f, false, false, 20f, null, -1000f, null);
        nukeTanksFactory.setupInfiniteSpawn(1.6f, true);
        enemyFactories.Add(nukeTanksFactory);
        addWave(8f, 2, 0.7f, 1f);
        addWave(3f, 3, 1.5f);
        addWave(6f, 2, 0.7f, 1f);
        addWave(3f, 3, 2f);
        addWave(7f, 2, 0.9f, 1.2f);
        addWave(3f, 3, 2f);
        startLevel();
        // Runs after startLevel, so the level plays with a kill-all goal of 18, and only tower
        // kills count toward it.
        setGoal(Level.GOAL_KILL_ALL, 18f);
        killingTowersOnlyCounts = true;
    }

    protected override void setStartDifficulty()
    {
        nukeTankHealthMulti = 0.7f;
        globalSpawnSpeedMulti = 1.0f;
        addSpawnMultiPerWave = 0.2f;
        addSpeedMultiPerWave = 0.08f;
        setStartLevelSpawningSpeed(3f);
    }

    /// <summary>
    /// Each survival level scales the nuke-tank delay by 0.95 relative to level 3. At survivalLevel
    /// 5 the delay is 0.9025 times the start delay; at survivalLevel 1 it is about 1.108 times, so
    /// the delay is longer.
    /// </summary>
    protected override void calculateDifficulty()
    {
        base.calculateDifficulty();
        if (Level.isScoreMode)
        {
            nukeTanksFactory.infiniteFactoryDelay =
                nukeTanksFactory.startInfiniteFactoryDelay * UMath.pow(0.95f, survivalLevel - 3);
        }
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        base.startNextWaveInInfiniteLevels(increaseGoalCount);
        // From survival level 1 on, kills of any kind count again, and the goal becomes collecting
        // power-ups.
        if (survivalLevel == 1)
        {
            killingTowersOnlyCounts = false;
            setGoal(Level.GOAL_COLLECT_POWERUPS, 180f);
        }
    }

    public override void update()
    {
        // Reset to 10 on every frame before the base update reads it.
        sinceLastInstantSpawnWhenEmptyScreenTimer = 10f;
        base.update();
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

            // The fill rate depends on the number of live towers. With 0 towers the timer gains 3
            // per second and reaches 2 in about 0.67 s; with 1 tower it takes 1 s; with 2 towers,
            // 2 s. With 3 or more towers it stops filling.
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
                // Runs once, so the first spawned tower is also the reference: it is placed at a
                // random angle 20 units from its own spawn point.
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
    /// Trims each water zone by 30 units of height. Zones above y 200 lose the 30 from the bottom;
    /// lower zones move down 30 and keep their bottom edge. Width always loses 6, and cutHole is
    /// always passed as false. For example, (96, 416, 384, 96) becomes (96, 446, 378, 66).
    /// </summary>
    protected override WaterZone addWaterZone(float x, float y, int w, int h, bool centerByX = false,
        bool centerByY = false, float angle = 0f, bool cutHole = false)
    {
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
        if (enemy is TeslaTower)
        {
            var teslaTower = enemy as TeslaTower;
            // A killed tesla tower releases 14 fire gases from the pool. Each is constructed only
            // on first use, reset, placed at the tower and sent out at speed 300 toward the point
            // at half the screen height on both axes.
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

    /// <summary>
    /// Empty and does not call the base, so reaching the goal runs nothing here.
    /// </summary>
    public override void onGoalCompleted()
    {
    }
}
