/*
 * Runs a boss level where Boss1 must be killed, with waves of boss-type enemies and Chinooks
 * around it. update spawns Boss1 whenever the level has started, spawning is enabled and no live
 * boss exists, so a destroyed boss returns on the next such frame. Each new infinite round removes
 * the current boss, which lets update spawn a fresh one. On survival level 1, that boss gets a
 * shield and a starting health of 100.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSnowBoss1 : Level
{
    protected float spawnBossTimer = 2f;

    public override void Construct()
    {
        index = 7;
        bossIndex = 3;
        base.Construct();
        addBackground(Data.instance.SpriteLevelBackground13, null, 1f, 1f, false);
        addWave(8f, 2f, 0.7f, 1f, 1, 0, 1f);
        addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
        addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        List<object> list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtRandom));
        list.Add(typeof(EnemyBoss2ExtRandom));
        list.Add(typeof(EnemyBoss2ExtRandom));
        list.Add(typeof(EnemyBoss2ExtRandom));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtRandom4));
        list.Add(typeof(EnemyBoss2ExtRandom4));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtRandom2));
        list.Add(typeof(EnemyBoss2ExtRandom2));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtRandom2));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtRandom3));
        list.Add(typeof(EnemyBoss2ExtRandom3));
        list.Add(typeof(EnemyBoss2ExtRandom3));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtRandom4));
        list.Add(typeof(EnemyBoss2ExtRandom4));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtRandom));
        list.Add(typeof(EnemyBoss2ExtRandom));
        addEnemySet(list);
        list = new List<object>();
        list.Add(typeof(Chinook));
        list.Add(typeof(Chinook));
        list.Add(typeof(Chinook));
        list.Add(typeof(Chinook));
        addEnemySet(list);
        setGoal(GOAL_KILL_BOSS, 1f, true, string.Empty);
        setWeather();
        setGoal(GOAL_KILL_BOSS, 1f, true, string.Empty);
        if (isHardMode)
        {
            // Hard mode scales difficulty through SetHardDifficulty before the level starts.
            SetHardDifficulty(1.1f, 1.1f, 1.5f, 2f);
        }
        startLevel();
        // This is assigned after startLevel, so it overrides any value startLevel gives this
        // multiplier.
        levelSpawnSpeedMulti = 3f;
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        base.startNextWaveInInfiniteLevels(increaseGoalCount);
        // Clearing the boss here makes the null check in update pass on its next run, which spawns
        // the replacement.
        if (boss != null)
        {
            boss.exists = false;
            boss = null;
        }
        if (survivalLevel == 1)
        {
            setGoal(GOAL_KILL_BOSS, 1f, true, string.Empty);
        }
    }

    protected void SpawnBoss()
    {
        // The old boss is hidden through exists = false before the reference is dropped.
        if (boss != null)
        {
            boss.exists = false;
        }
        boss = null;
        boss = FlxNew.Create<Boss1>(false);
        (boss as Boss1).Construct();
        game.enemies.@add(boss as Enemy);
        // The boss is centred horizontally and placed fully above the top edge; a boss 60 tall
        // starts at y = -160.
        boss._x = Global.WIDTH * 0.5f;
        boss.y = (float)(-(float)boss.height) - 100f;
        // survivalLevel is read at spawn time, so only bosses spawned during round 1 get the
        // shield and 100 health.
        if (survivalLevel == 1)
        {
            (boss as Boss1).spawnShieldAroundBody();
            (boss as Boss1).setStartHealth(100f);
        }
    }

    public override void update()
    {
        base.update();
        if (game.levelStarted && isSpawningEnabled)
        {
            spawnBossTimer += timeElapsed;
            if (boss == null || !boss.exists)
            {
                SpawnBoss();
            }
        }
    }

}
