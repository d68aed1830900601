/*
 * Configures survival in zone one. Construct fills the counter-set choices and level indices
 * before base.Construct, because that call already runs setRandomLevel. On every new goal,
 * setRandomLevel draws a goal type and one of three spawn setups, each scaled by zone = 3 +
 * survivalLevel / 3, and rebuilds the waves, enemy factories and enemy sets. When survivalLevel %
 * 3 is 2 it raises spawnBossFlag. update then spawns the boss tanks once spawnBossTimer passes
 * 1.5.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSurvivalZone1 : LevelSurvivalBase
{
    /// <summary>
    /// Five goal types, one of which setRandomLevel draws for each new goal.
    /// </summary>
    private static ChanceStruct<int> goals = new ChanceStruct<int>(new List<int>
		{
			GOAL_KILL_ALL,
			GOAL_SCORE,
			GOAL_DEFLECT_BULLETS,
			GOAL_SURVIVE_X_SECONDS,
			GOAL_KILL_WITH_PROPELLERS
		});

    /// <summary>
    /// Number of escort tanks added to the next boss event. It grows by one per event and is never
    /// reset by this class.
    /// </summary>
    private int bossCounter;

    private static Chance<Sprite> backgrounds = new Chance<Sprite>(new List<Sprite>
		{
			Data.instance.survivalWorld1Background1,
			Data.instance.survivalWorld1Background2,
			Data.instance.survivalWorld1Background3,
			Data.instance.survivalWorld1Background4,
			Data.instance.survivalWorld1Background5
		});

    public LevelSurvivalZone1()
    {

    }

    public override void Construct()
    {
        // Set before base.Construct, since that call builds the first goal.
        index = 0;
        bossIndex = 0;
        countersRandomSets = new ChanceStruct<int>(new List<int>()
		{
			1,
			2,
			3
		});
        base.Construct();
    }

    /// <summary>
    /// At the first boss event bossCounter is 0, so only the main tank with health 100 appears. At
    /// the second there is one escort with 150. At the third there are two escorts with 75 each,
    /// placed within ±500 of the center and 150 to 250 above the top.
    /// </summary>
    public override void update()
    {
        base.update();

        if (spawnBossFlag)
        {
            spawnBossTimer += timeElapsed;
            if (spawnBossTimer > 1.5f)
            {
                spawnBossFlag = false;
                boss = spawnEnemy(typeof(BossTank), false);
                (boss as BossTank).difficulty = 0;
                (boss as BossTank).setStartHealth(5 * 20);
                boss._x = FlxG.center;
                boss.y = -100;
                for (int i = 0; i < bossCounter; i++)
                {
                    Enemy e = spawnEnemy(typeof(BossTank), false);
                    (e as BossTank).difficulty = 0;
                    (e as BossTank).setStartHealth(5 * 30f / bossCounter);
                    e._x = FlxG.center + randomRange(500, -500);
                    e.y = randomRange(-150f, -250);
                }
                bossCounter++;
            }
        }
    }

    /// <summary>
    /// The background changes only on levels divisible by 3. Example: at survivalLevel 7, zone = 3
    /// + 2 = 5, so a kill-all goal needs 12 + 30 = 42 kills.
    /// </summary>
    protected override void setRandomLevel()
    {
        if (survivalLevel % 3 == 0)
        {
            addBackground(backgrounds.getRndElement(true));
        }
        setWeather();

        // Picks setup 1, 2 or 3 for this goal.
        counterCurrentSet = countersRandomSets.getRndElement();

        // Default spawn mode for this zone; setup 2 switches it to LOTS_OF_AT_SAME_PLACE.
        currentSpawnCountType = SpawnCountType.EQUAL_TO_SURVIVAL_LEVEL_AT_ONCE;

        int zone = 3 + survivalLevel / 3;
        int rnd = goals.getRndElement();

        if (rnd == GOAL_KILL_ALL)
        {
            setupAddGoal(Level.GOAL_KILL_ALL, zone * 6);
        }
        else if (rnd == GOAL_KILL_WITH_PROPELLERS)
        {
            setupAddGoal(Level.GOAL_KILL_WITH_PROPELLERS, zone * 3);
        }
        else if (rnd == GOAL_DEFLECT_BULLETS)
        {
            setupAddGoal(Level.GOAL_DEFLECT_BULLETS, zone * 15);
        }
        else if (rnd == GOAL_SCORE)
        {
            setupAddGoal(Level.GOAL_SCORE);
        }
        else if (rnd == GOAL_SURVIVE_X_SECONDS)
        {
            setupAddGoal(Level.GOAL_SURVIVE_X_SECONDS);
        }

        // In setup 1, a propeller goal may be replaced by the soldier-propeller variant, and
        // higher zones may add reset-on-idle or reset-on-overdrive rules. A later setupAddGoal
        // call supersedes the earlier one.
        if (counterCurrentSet == 1)
        {
            if ((rnd == GOAL_KILL_WITH_PROPELLERS) && (UMath.random() > 0.5f))
            {
                setupAddGoal(Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS, zone * 2);
                if (zone > (6) && UMath.random() > 0.5f)
                {
                    resetProgressWhenNotShooting = true;
                }
            }

            if ((rnd == GOAL_KILL_WITH_PROPELLERS) && (zone > (9) && UMath.random() > 0.5f))
            {
                resetProgressWhenUseOverdrive = true;
                setupAddGoal(Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS, zone * 0.5f);
            }

            // Waves are rebuilt with two peak waves inserted between the normal ones.
            clearWaves();

            addWave(3, 1, 1f, 1.6f, 1, 0);
            addPeakWave(3, 1, 2, 0.5f);
            addWave(5, 2, 0.6f, 0.9f, 1, 0);
            addWave(3, 3, 1.5f, -1, 1, 0);
            addWave(6, 2, 0.7f, 1f, 1, 0);
            addPeakWave(3, 1, 2, 0.5f, false);
            addWave(3, 3, 2, -1, 1, 0);
            addWave(7, 2, 0.9f, 1.2f, 1, 0);
            addWave(3, 3, 2, -1, 1, 0);

            // Two infinite soldier factories, each gaining 5 enemies per zone. The plain soldier
            // delay shrinks by 0.85^zone, for example about 0.52 of its start delay at zone 4.
            EnemyFactory sf = FlxNew.Create<EnemyFactory>(false);
            sf.Construct(typeof(Soldier), 36, 0.02f, true, false);
            sf.setupInfiniteSpawn(4);
            enemyFactories.Add(sf);

            EnemyFactory ekmikazeSf = FlxNew.Create<EnemyFactory>(false);
            ekmikazeSf.Construct(typeof(SoldierKamikazeBasic), 48, 0.02f, true, false);
            ekmikazeSf.setupInfiniteSpawn(4, true);
            enemyFactories.Add(ekmikazeSf);

            List<object> p7 = new List<object>();
            p7.Add(typeof(AirPlaneAvoidsWhenNear));
            p7.Add(typeof(BasicTank));
            p7.Add(typeof(BasicTank));
            addEnemySet(p7);

            List<object> p8 = new List<object>();
            p8.Add(typeof(AirPlaneAvoidsWhenNear));
            p8.Add(typeof(BasicTank));
            p8.Add(typeof(BasicTank));
            addEnemySet(p8);

            tankHealthMulti = 1.5f;
            kamikazeSoldiersReleaseBullets = true;

            setStartLevelSpawningSpeed(0.04f);
            setStartShootSpeedMulti(0.75f);

            int difference = zone;

            ekmikazeSf.numberOfEnemiesToSpawn = ekmikazeSf.startNumberOfEnemiesToSpawn + difference * 5;
            sf.numberOfEnemiesToSpawn = sf.startNumberOfEnemiesToSpawn + difference * 5;
            sf.infiniteFactoryDelay = sf.startInfiniteFactoryDelay * UMath.pow(0.85f, zone);

            // Shooting speed climbs 0.1 per zone above the start value set just above.
            shootSpeedMulti = startShootSpeedMulti + zone * 0.1f;
        }
        else if (counterCurrentSet == 2)
        {
            // Setup 2 replaces the kill-all and deflect targets with larger per-zone additions: 12
            // or 20 per zone instead of 6 or 15.
            if (rnd == GOAL_KILL_ALL)
            {
                setupAddGoal(Level.GOAL_KILL_ALL, zone * 12);
            }
            else if (rnd == GOAL_DEFLECT_BULLETS)
            {
                setupAddGoal(Level.GOAL_DEFLECT_BULLETS, zone * 20);
            }

            clearWaves();

            addWave(3, 1, 1f, 1.6f, 1, 0);
            addWave(5, 2, 0.6f, 0.9f, 1, 0);
            addWave(3, 3, 1.5f, -1, 1, 0);
            addWave(6, 2, 0.7f, 1f, 1, 0);
            addWave(3, 3, 2, -1, 1, 0);
            addWave(7, 2, 0.9f, 1.2f, 1, 0);
            addWave(3, 3, 2, -1, 1, 0);

            forcingEnemySpawnWithoutEntryTimerAllowed = false;

            List<object> p1 = new List<object>();
            p1.Add(typeof(TankEdgeSpreadShoot));
            p1.Add(typeof(BasicTank));
            addEnemySet(p1);

            List<object> p2 = new List<object>();
            p2.Add(typeof(TankEdgeSpreadShoot));
            p2.Add(typeof(TankEdgeSpreadShoot));
            addEnemySet(p2);

            List<object> p3 = new List<object>();
            p3.Add(typeof(BasicTank));
            p3.Add(typeof(BasicTank));
            p3.Add(typeof(TankEdgeSpreadShoot));
            addEnemySet(p3);

            setNormalDifficulty();

            setStartLevelSpawningSpeed(1.1f);
            setStartMovementSpeed(speedMulti * 0.8f);

            // Group spawning starts deep in the group-size table: zone 3 gives spawnCounter 30, so
            // each group has 12 + 2 = 14 tanks.
            currentSpawnCountType = SpawnCountType.LOTS_OF_AT_SAME_PLACE;
            spawnCounter = zone * 10;
        }
        else if (counterCurrentSet == 3)
        {
            clearWaves();

            addWave(3, 1, 1f, 1.6f, 1, 0);
            addWave(5, 2, 0.6f, 0.9f, 1, 0);
            addWave(3, 3, 1.5f, -1, 1, 0);
            addWave(6, 2, 0.7f, 1f, 1, 0);
            addWave(3, 3, 2, -1, 1, 0);
            addWave(7, 2, 0.9f, 1.2f, 1, 0);
            addWave(3, 3, 2, -1, 1, 0);

            // Setup 3 may swap in the soldier-propeller goal, and above zone 6 it may add the
            // overdrive rule with 0.3 of the condition of the goal set just before.
            if ((rnd == GOAL_KILL_WITH_PROPELLERS) && (UMath.random() > 0.5f))
            {
                setupAddGoal(Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS, zone * 2);
                if (UMath.random() > 0.5f)
                {
                    resetProgressWhenNotShooting = true;
                }
            }

            if (zone > (6) && UMath.random() > 0.5f)
            {
                resetProgressWhenUseOverdrive = true;
                setupAddGoal(Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS, goalCondition * 0.3f);
            }

            // Three infinite soldier factories, each gaining 3 enemies per zone; the third uses 10
            // as its setupInfiniteSpawn argument.
            EnemyFactory z3sf1 = FlxNew.Create<EnemyFactory>(false);
            z3sf1.Construct(typeof(Soldier), 32, 0.01f, true, false);
            z3sf1.setupInfiniteSpawn(4);
            enemyFactories.Add(z3sf1);

            EnemyFactory z3sf2 = FlxNew.Create<EnemyFactory>(false);
            z3sf2.Construct(typeof(Soldier), 32, 0.01f, true, false);
            z3sf2.setupInfiniteSpawn(4);
            enemyFactories.Add(z3sf2);

            EnemyFactory z3sf3 = FlxNew.Create<EnemyFactory>(false);
            z3sf3.Construct(typeof(Soldier), 32, 0.01f, true, false);
            z3sf3.setupInfiniteSpawn(10);
            enemyFactories.Add(z3sf3);

            List<object> z3p1 = new List<object>();
            z3p1.Add(typeof(AirPlane));
            z3p1.Add(typeof(AirPlane));
            addEnemySet(z3p1);

            List<object> z3p2 = new List<object>();
            z3p2.Add(typeof(AirPlane));
            z3p2.Add(typeof(BasicTank));
            addEnemySet(z3p2);

            List<object> z3p3 = new List<object>();
            z3p3.Add(typeof(BasicTank));
            z3p3.Add(typeof(BasicTank));
            z3p3.Add(typeof(AirPlane));
            addEnemySet(z3p3);

            List<object> z3p4 = new List<object>();
            z3p4.Add(typeof(BasicTank));
            z3p4.Add(typeof(BasicTank));
            z3p4.Add(typeof(AirPlane));
            addEnemySet(z3p4);

            List<object> z3p5 = new List<object>();
            z3p5.Add(typeof(AirPlane));
            z3p5.Add(typeof(BasicTank));
            addEnemySet(z3p5);

            List<object> z3p6 = new List<object>();
            z3p6.Add(typeof(BasicTank));
            z3p6.Add(typeof(BasicTank));
            z3p6.Add(typeof(AirPlane));
            z3p6.Add(typeof(AirPlane));
            addEnemySet(z3p6);

            setStartShootSpeedMulti(0.8f);

            int difference = zone;

            z3sf1.numberOfEnemiesToSpawn = z3sf1.startNumberOfEnemiesToSpawn + difference * 3;
            z3sf2.numberOfEnemiesToSpawn = z3sf2.startNumberOfEnemiesToSpawn + difference * 3;
            z3sf3.numberOfEnemiesToSpawn = z3sf3.startNumberOfEnemiesToSpawn + difference * 3;
        }

        // When the random value exceeds 0.3, spawning is sped up by a quarter and the survive
        // target drops from 16 to 10.
        if (rnd == GOAL_SURVIVE_X_SECONDS)
        {
            if (UMath.random() > 0.3f)
            {
                levelSpawnSpeedMulti = levelSpawnSpeedMulti + levelSpawnSpeedMulti * 0.25f;
                setupAddGoal(Level.GOAL_SURVIVE_X_SECONDS, -6f);
            }
        }

        // Boss levels are those where survivalLevel % 3 is 2. The threshold 0.75 − zone × 0.05
        // falls as zones rise; at zone 4 a random value above 0.55 turns the goal into a boss
        // kill. Score and boss goals then have their conditions reset.
        if ((survivalLevel % 3) == 2)
        {
            spawnBossFlag = true;
            if (UMath.random() > (0.75f - zone * 0.05f))
            {
                setGoal(Level.GOAL_KILL_BOSS, 1);
                rnd = GOAL_KILL_BOSS;
            }
            if (rnd == GOAL_SCORE || rnd == GOAL_KILL_BOSS)
            {
                resetAllGoalConditions();
            }
        }
    }
}
