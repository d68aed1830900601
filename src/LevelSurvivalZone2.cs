/*
 * Builds each randomly generated survival round for this zone and drives the per-frame extras that
 * go with it. setRandomLevel draws one of five counter sets and a goal, then sets the background,
 * water zones, waves, enemy factories, enemy sets and difficulty for that set. Difficulty scales
 * with number = 3 + survivalLevel / 3. Every third round raises spawnBossFlag, which overrides the
 * goal and background. update then spawns the boss wave after a delay, and while set 5 is active
 * it streams swimming allies up from the bottom edge. bossCounter and counterCurrentSet link the
 * two methods, and spawnEnemyFinal turns each BasicCameraEnemy spawn into a stacked group of six.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LevelSurvivalZone2 : LevelSurvivalBase
{
    /// <summary>
    /// Number of boss rounds spawned so far. update reads it to choose how many extra bosses to add
    /// and then increments it. setRandomLevel reads it, before that increment, to pick the
    /// boss-round background. Nothing in this class resets it.
    /// </summary>
    private int bossCounter;

    /// <summary>
    /// Pool of five goal types that setRandomLevel draws from once per round.
    /// </summary>
    static ChanceStruct<int> goals = new ChanceStruct<int>(new List<int> { Level.GOAL_SAVE_PUSSIES, Level.GOAL_KILL_ALL, Level.GOAL_SCORE, Level.GOAL_SURVIVE_X_SECONDS, Level.GOAL_KILL_WITH_PROPELLERS }, true);
    static ChanceStruct<int> backgroundsIndexes = new ChanceStruct<int>(new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 }, true);
    /// <summary>
    /// Four zeros and a single 1. A draw of 1 switches on an extra penalty rule (progress reset on
    /// shooting or overdrive, or loss when an ally dies) and adjusts that round's goal target.
    /// </summary>
    static ChanceStruct<int> resetConditionChance = new ChanceStruct<int>(new List<int> { 0, 0, 0, 0, 1 }, true);
    int lastBackgroundIndex = -1;

    /// <summary>
    /// Limits how often counter set 2 survives the reroll loop in setRandomLevel. The count
    /// persists across rounds and drops by one each time 2 is drawn. Starting from 4, the first
    /// four draws of 2 are rerolled. The fifth takes it to -1, which resets it to 4 and keeps set
    /// 2.
    /// </summary>
    int skipAvoidMiniGameCounter = 4;

    /// <summary>
    /// Seconds of ally-spawn credit built up in update during set 5. Each 0.02 of credit is spent
    /// on a batch of two allies.
    /// </summary>
    float spawnAllyTimer;

    public LevelSurvivalZone2() : base()
    {

    }

    /// <summary>
    /// The zone-specific values are assigned before base.Construct is called. Any of them that the
    /// base reads while constructing already holds this zone's value.
    /// </summary>
    public override void Construct()
    {
        Level.index = 0;
        // Each value selects one branch in setRandomLevel, from 1 to 5.
        countersRandomSets = new ChanceStruct<int>(new List<int> { 1, 2, 3, 4, 5 }, true); // 1, 2, 3, 4, 5
        // Score added on top of the saved level score when a GOAL_SCORE target is built in
        // setupAddGoal.
        nextLevelScore = 15000;
        bossIndex = 1;
        base.Construct();
    }

    public override void update()
    {
        base.update();

        // The boss wave comes 1.5 seconds after the flag set in setRandomLevel. Clearing the flag
        // makes the spawn happen once per boss round.
        if (spawnBossFlag)
        {
            spawnBossTimer += timeElapsed;
            if (spawnBossTimer > 1.5f)
            {
                spawnBossFlag = false;
                // The main boss is pinned to zone 0 with 120 health. The extra bosses below use
                // zones 1 to 3.
                specifyZoneForBigLaserSubmarine = true;
                specifiedZoneIndexForBigLaserSubmarine = 0;
                boss = spawnEnemy(typeof(BigLaserSubmarine), false);
                ((BigLaserSubmarine)boss).difficulty = 0;
                ((BigLaserSubmarine)boss).setStartHealth(120);

                // Extra bosses by bossCounter: 2 gives one, 3 gives two, 4 gives three, and any
                // other value gives none. The first two boss rounds (counter 0 and 1) therefore
                // face a single boss.
                int bossesNumberToSpawn = 0;
                if (bossCounter == 2)
                {
                    bossesNumberToSpawn = 1;
                } else if (bossCounter == 3)
                {
                    bossesNumberToSpawn = 2;
                }
                else if (bossCounter == 4)
                {
                    bossesNumberToSpawn = 3;
                }

                for (int i = 0; i < bossesNumberToSpawn; i++)
                {
                    specifiedZoneIndexForBigLaserSubmarine = i + 1;
                    // Extra boss health is 150 / bossCounter in float math. With counter 2 that is
                    // 75, with 3 it is 50, and with 4 it is 37.5. Stronger waves bring more,
                    // weaker bosses.
                    Enemy enemyTemp = spawnEnemy(typeof(BigLaserSubmarine), false);
                    ((BigLaserSubmarine)enemyTemp).difficulty = 0;
                    ((BigLaserSubmarine)enemyTemp).setStartHealth(150.0f / bossCounter);
                }
                // The increment comes after the spawn, so the first boss round runs with counter
                // 0.
                bossCounter++;
            }
        }

        // The living ally count is read once per frame. It feeds both the 60-ally cap and the rate
        // choice below.
        int alliasLivingNumber = game.basicAllias.countLiving();

        // The ally stream runs only while counter set 5 is active, spawning is enabled, and fewer
        // than 60 allies are alive. The cap is checked before a batch of two, so 59 living allies
        // can become 61.
        if (counterCurrentSet == 5)
        {
            if (level.isSpawningEnabled && alliasLivingNumber < 60)
            {
                // Credit rate per second of timeElapsed. It is 2.0 when the player is within 20 px
                // of the bottom edge, 1.0 when fewer than 20 allies are alive, and 0.35 otherwise.
                if (player._y > FlxG.height - 20)
                {
                    spawnAllyTimer += 2.0f * timeElapsed;
                }
                else
                {
                    if (alliasLivingNumber < 20)
                    {
                        spawnAllyTimer += 1.0f * timeElapsed;
                    }
                    else 
                    {
                        spawnAllyTimer += 0.35f * timeElapsed;
                    }
                }

                // Only 0.02 is spent per frame, so at most one batch of two spawns each frame and
                // the rest carries over. At rate 2 with timeElapsed 0.016, credit goes 0.032, then
                // 0.012 after spending. The next frame it is 0.044, then 0.024, so the credit
                // keeps growing while the rate outpaces it.
                if (spawnAllyTimer > 0.02f)
                {
                    spawnAllyTimer -= 0.02f;
                    for (int i = 0; i < 2; i++)
                    {
                        // A pooled ally is reused. Construct runs only the first time an instance
                        // is handed out, and reset clears its previous state before the new
                        // position is set.
                        Ally ally = game.basicAllias.recycleFromThis(0);
                        if (!ally._constructed)
                        {
                            ally.Construct();
                        }

                        ally.reset();
                        ally.isSwimmer = true;
                        // The ally starts just below the bottom edge, at an x between 10% and 90%
                        // of FlxG.height. Its target keeps the same x, so it swims straight up to
                        // 30 to 60 px above the bottom.
                        ally._x = randomRange(FlxG.height * 0.1f, FlxG.height * 0.9f);
                        ally._y = FlxG.height + ally.height;

                        ally.targetX = ally._x;
                        ally.targetY = FlxG.height - 30 - randomRange(0, 30);

                        ally.haveSwimoutTarget = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the water rectangles that match a background index. It is always called with the same
    /// index as setBackgroundByIndex. Indexes 8, 9 and any other value add no zones.
    /// </summary>
    private void setWaterZones(int backgroundIndex)
    {
        switch (backgroundIndex)
        {
            case 0:
                addWaterZone(36, 32, 46, 516);
                addWaterZone(504, 32, 40, 516);
                addWaterZone(36, 33, 508, 48);
                addWaterZone(36, 502, 508, 46);
                break;
            case 1:
                addWaterZone(36, 32, 46, 516);
                addWaterZone(504, 32, 40, 516);
                addWaterZone(36, 33, 508, 48);
                addWaterZone(36, 502, 508, 46);
                break;
            case 2:
                addWaterZone(59, 61, 462, 44);
                addWaterZone(62, 466, 459, 52);
                addWaterZone(59, 61, 45, 457);
                addWaterZone(468, 61, 53, 457);
                break;
            case 3:
                addWaterZone(96, 64, 378, 66);
                addWaterZone(96, 446, 378, 66);
                break;
            case 4:
                // scale widens both strips by 60 px on each side. x becomes 36 and width becomes
                // 384 + 120 - 6 = 498.
                int scale = 60;
                addWaterZone(96 - scale, 64, 384 + scale * 2 - 6, 66);
                addWaterZone(96 - scale, 446, 384 + scale * 2 - 6, 66);
                break;
            case 5:
                scale = 16;
                addWaterZone(96, 64, 384, 128, false, false, 0, true);
                // The lower strip is placed 64 px above the bottom edge: y = FlxG.height - 192 for
                // a 128 px tall zone.
                addWaterZone(96, FlxG.height - 64 - 128, 384, 128, false, false, 0, true);
                break;
            case 6:
                scale = 16;
                // zeroSecond shifts the side zones down. They start at y 194 with height 352,
                // while the top zone starts at y 34 - 16 = 18.
                int zeroSecond = 160;
                addWaterZone(34, 34 - scale, 512, 64, false, false, 0, true);
                addWaterZone(34, 34 + zeroSecond, 64, 512 - zeroSecond, false, false, 0, true);
                addWaterZone(34, 504, 512, 64, false, false, 0, true);
                addWaterZone(484, 34 + zeroSecond, 64, 512 - zeroSecond, false, false, 0, true);
                break;
            case 7:
                // Six identical zones are added for this layout.
                addWaterZone(0, 0, 580, 80, false, false, 0, true);
                addWaterZone(0, 0, 580, 80, false, false, 0, true);
                addWaterZone(0, 0, 580, 80, false, false, 0, true);
                addWaterZone(0, 0, 580, 80, false, false, 0, true);
                addWaterZone(0, 0, 580, 80, false, false, 0, true);
                addWaterZone(0, 0, 580, 80, false, false, 0, true);
                break;
            case 8:
                break;
            case 9:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds the background image and its water overlay for an index from 0 to 9. Index 9 has no
    /// water overlay, and any other index adds nothing.
    /// </summary>
    private void setBackgroundByIndex(int backgroundIndex)
    {
        switch (backgroundIndex)
        {
            case 0:
                addBackground(Data.instance.survivalWorld2Background1, Data.instance.survivalWorld2Background1Water);
                break;
            case 1:
                addBackground(Data.instance.survivalWorld2Background2, Data.instance.survivalWorld2Background2Water);
                break;
            case 2:
                addBackground(Data.instance.survivalWorld2Background3, Data.instance.survivalWorld2Background3Water);
                break;
            case 3:
                addBackground(Data.instance.survivalWorld2Background4, Data.instance.survivalWorld2Background4Water);
                break;
            case 4:
                addBackground(Data.instance.survivalWorld2Background5, Data.instance.survivalWorld2Background5Water);
                break;
            case 5:
                addBackground(Data.instance.survivalWorld2Background6, Data.instance.survivalWorld2Background6Water);
                break;
            case 6:
                addBackground(Data.instance.survivalWorld2Background7, Data.instance.survivalWorld2Background7Water);
                break;
            case 7:
                addBackground(Data.instance.survivalWorld2Background8, Data.instance.survivalWorld2Background8Water);
                break;
            case 8:
                addBackground(Data.instance.survivalWorld2Background9, Data.instance.survivalWorld2Background9Water);
                break;
            case 9:
                addBackground(Data.instance.survivalWorld2Background10, null);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets a goal whose target is a per-type base value plus goalConditionAdd, and records the
    /// type in the goalType field. Calling it again for the same type rebuilds the target from that
    /// base. This is how later calls with a negative add lower a target. For example, if
    /// goalCondition holds the 120 set just before, save with -goalCondition * 0.25 gives 120 - 30
    /// = 90.
    /// </summary>
    protected override void setupAddGoal(int goalType, float goalConditionAdd = 0, string forceGoalText = "")
    {
        if (goalType == Level.GOAL_SCORE)
        {
            // The score target stacks on the current score. With levelScore 20000, nextLevelScore
            // 15000 and survivalLevel 4, it is 20000 + 15000 + 0 + 12000 = 47000.
            setGoal(goalType, saveData.levelScore + nextLevelScore + goalConditionAdd + 3000 * survivalLevel, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_KILL_ALL)
        {
            setGoal(goalType, 10 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_DEFLECT_BULLETS)
        {
            setGoal(goalType, 50 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_SURVIVE_X_SECONDS)
        {
            setGoal(goalType, 10 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_SAVE_PUSSIES)
        {
            setGoal(goalType, 120 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_KILL_WITH_PROPELLERS)
        {
            setGoal(goalType, 5 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS)
        {
            setGoal(goalType, 2 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_RAISE_COMBO)
        {
            setGoal(goalType, 36 + goalConditionAdd, true, forceGoalText);
        }
        else
        {
            // Any goal type not listed gets a base of 8.
            setGoal(goalType, 8 + goalConditionAdd, true, forceGoalText);
        }
        this.goalType = goalType;
    }

    /// <summary>
    /// Rebuilds the whole round: weather, cleared waves, the boss flag, a counter set and goal,
    /// set-specific content and scaling, then boss-round overrides last. Those overrides come last
    /// so they can replace the goal and background chosen earlier.
    /// </summary>
    protected override void setRandomLevel()
    {
        setWeather();

        clearWaves();

        // Integer division raises number by one every three survival levels. Levels 0 to 2 give 3,
        // level 5 gives 4, and level 9 gives 6.
        int number = 3 + survivalLevel / 3;

        // Boss rounds are survival levels 2, 5, 8 and so on.
        if (survivalLevel % 3 == 2)
        {
            spawnBossFlag = true;
        }
        else
        {
            spawnBossFlag = false;
        }

        counterCurrentSet = countersRandomSets.getRndElement(true);

        // A draw of 2 is rerolled until another set comes up or the persistent skip counter runs
        // out. See the field above.
        while (counterCurrentSet == 2)
        {
            
            skipAvoidMiniGameCounter--;
            if (skipAvoidMiniGameCounter < 0)
            {
                skipAvoidMiniGameCounter = 4;
                break;
            }
            counterCurrentSet = countersRandomSets.getRndElement(true);
        }
        currentSpawnCountType = SpawnCountType.NORMAL;

        // The drawn goal sets a first target here. Several set branches below replace it, and the
        // local goalType is what the boss block at the end inspects.
        int goalType = goals.getRndElement(true);
        int backgroundIndex = 0;

        if (goalType == Level.GOAL_KILL_ALL)
        {
            // Kill-all scales with difficulty: 10 + 2 * number, so 16 at number 3.
            setupAddGoal(Level.GOAL_KILL_ALL, number * 2);
        }
        else if (goalType == Level.GOAL_KILL_WITH_PROPELLERS)
        {
            setupAddGoal(Level.GOAL_KILL_WITH_PROPELLERS, number * 1);
        }
        else if (goalType == Level.GOAL_DEFLECT_BULLETS)
        {
            setupAddGoal(Level.GOAL_DEFLECT_BULLETS, number * 10);
        }
        else if (goalType == Level.GOAL_SCORE)
        {
            setupAddGoal(Level.GOAL_SCORE, 0);
        }
        else if (goalType == Level.GOAL_SURVIVE_X_SECONDS)
        {
            setupAddGoal(Level.GOAL_SURVIVE_X_SECONDS);
        }
        else if (goalType == Level.GOAL_SAVE_PUSSIES)
        {
            setupAddGoal(Level.GOAL_SAVE_PUSSIES);
        }

        EnemyFactory soldierFactoryEnemies;
        EnemyFactory laserSubmarineFactoryEnemies;

        EnemyFactory soldierFactoryEnemies2;

        // Set 1 uses a random background from 0 to 2, taken by rounding a random value in that
        // range.
        if (counterCurrentSet == 1)
        {
            backgroundIndex = (int)UMath.round(UMath.random(0, 2));

            setBackgroundByIndex(backgroundIndex);
            setWaterZones(backgroundIndex);

            addWave(3, 1, 1, 1.6f, 1);
            addPeakWave(3, 1, 2, 0.5f);
            addWave(5, 2f, 0.6f, 0.9f, 1);
            addWave(3, 3f, 1.5f, -1, 1);
            addWave(6, 2f, 0.7f, 1.0f, 1);
            addPeakWave(3, 1, 2, 0.5f, false);
            addWave(3, 3f, 2f, -1, 1);
            addWave(7, 2f, 0.9f, 1.2f, 1);
            addWave(3, 3f, 2f, -1, 1);

            soldierFactoryEnemies = FlxNew.Create<EnemyFactory>(false);
            soldierFactoryEnemies.Construct(typeof(SoldierSwimmer), 35, 0f, true, false, 20.0f);
            // Hard mode calls setupInfiniteSpawn again with 3 instead of 5 on the same factory.
            // The laser submarine factory below does the same with 4 instead of 6.
            soldierFactoryEnemies.setupInfiniteSpawn(5, true);
            if (Level.isHardMode)
            {
                soldierFactoryEnemies.setupInfiniteSpawn(3, true);
            }
            enemyFactories.Add(soldierFactoryEnemies);

            laserSubmarineFactoryEnemies = FlxNew.Create<EnemyFactory>(false);
            laserSubmarineFactoryEnemies.Construct(typeof(LaserSubmarine), 1, 0.1f, false, false, 20.0f);
            laserSubmarineFactoryEnemies.setupInfiniteSpawn(6, true);
            if (Level.isHardMode)
            {
                laserSubmarineFactoryEnemies.setupInfiniteSpawn(4, true);
            }
            enemyFactories.Add(laserSubmarineFactoryEnemies);

            List<object> newEnemySetInfinite5 = new List<object>();
            newEnemySetInfinite5.Add(typeof(LaserSubmarine));
            newEnemySetInfinite5.Add(typeof(BasicTank));
            newEnemySetInfinite5.Add(typeof(AirPlaneAvoidsWhenNear));
            addEnemySet(newEnemySetInfinite5);

            List<object> newEnemySetInfinite6 = new List<object>();
            newEnemySetInfinite6.Add(typeof(LaserSubmarine));
            newEnemySetInfinite6.Add(typeof(BasicTank));
            newEnemySetInfinite6.Add(typeof(LaserSubmarine));
            addEnemySet(newEnemySetInfinite6);

            List<object> newEnemySetInfinite7 = new List<object>();
            newEnemySetInfinite7.Add(typeof(LaserSubmarine));
            newEnemySetInfinite7.Add(typeof(AirPlaneAvoidsWhenNear));
            newEnemySetInfinite7.Add(typeof(LaserSubmarine));
            newEnemySetInfinite7.Add(typeof(AirPlaneAvoidsWhenNear));
            addEnemySet(newEnemySetInfinite7);

            List<object> newEnemySetInfinite8 = new List<object>();
            newEnemySetInfinite8.Add(typeof(BasicTank));
            newEnemySetInfinite8.Add(typeof(LaserSubmarine));
            newEnemySetInfinite8.Add(typeof(AirPlaneAvoidsWhenNear));
            newEnemySetInfinite8.Add(typeof(LaserSubmarine));
            addEnemySet(newEnemySetInfinite8);

            List<object> newEnemySetInfinite9 = new List<object>();
            newEnemySetInfinite9.Add(typeof(LaserSubmarine));
            newEnemySetInfinite9.Add(typeof(LaserSubmarine));
            newEnemySetInfinite9.Add(typeof(AirPlaneAvoidsWhenNear));
            newEnemySetInfinite9.Add(typeof(LaserSubmarine));
            addEnemySet(newEnemySetInfinite9);

            List<object> newEnemySetInfinite10 = new List<object>();
            newEnemySetInfinite10.Add(typeof(LaserSubmarine));
            newEnemySetInfinite10.Add(typeof(BasicTank));
            newEnemySetInfinite10.Add(typeof(LaserSubmarine));
            newEnemySetInfinite10.Add(typeof(LaserSubmarine));
            addEnemySet(newEnemySetInfinite10);

            // For the save goal, two edge spawners with identical settings except for spawn count
            // and speed push allies toward the middle.
            if (goalType == Level.GOAL_SAVE_PUSSIES)
            {
                AllyEdgeSpawner allySpawner = FlxNew.Create<AllyEdgeSpawner>(false);
                allySpawner.Construct();
                allySpawner.index = 20;
                allySpawner.spawnSpeedMulti = 0.75f;
                allySpawner.spawnNumberAdd = 50;
                allySpawner.isMiddleTarget = true;
                allySpawner.speedMulti = 0.4f;
                allySpawner.reduceSpawnSpeedWithMoreAlliasOnScreen = false;
                game.backgroundLayer.add(allySpawner);
                addAllyEdgeSpawner(allySpawner);

                AllyEdgeSpawner allySpawnerSecond = FlxNew.Create<AllyEdgeSpawner>(false);
                allySpawnerSecond.Construct();
                allySpawnerSecond.index = 20;
                allySpawnerSecond.spawnSpeedMulti = 0.75f;
                allySpawnerSecond.spawnNumberAdd = 40;
                allySpawnerSecond.isMiddleTarget = true;
                allySpawnerSecond.speedMulti = 0.5f;
                allySpawnerSecond.reduceSpawnSpeedWithMoreAlliasOnScreen = false;
                game.backgroundLayer.add(allySpawnerSecond);
                addAllyEdgeSpawner(allySpawnerSecond);

                // On a draw of 1, using overdrive resets progress and the target drops by a
                // quarter of the current condition.
                if (resetConditionChance.getRndElement(true) == 1)
                {
                    resetProgressWhenUseOverdrive = true;
                    setupAddGoal(Level.GOAL_SAVE_PUSSIES, -goalCondition * 0.25f);
                }
            }
            else
            {
                // On a draw of 1, shooting resets progress. The goal is rebuilt with no add, which
                // drops the number-based bonus: kill-all at number 3 goes from 16 to 10.
                if (resetConditionChance.getRndElement(true) == 1)
                {
                    resetProgressWhenShooting = true;
                    setupAddGoal(goalType);
                }
            }

            setStartLevelSpawningSpeed(levelSpawnSpeedMulti * 0.3f);
            // The hard-difficulty settings are applied to every goal here except saving.
            if (goalType != Level.GOAL_SAVE_PUSSIES)
            {
                SetHardDifficulty(1.1f, 0.95f, 1.34f, 2);
            }

            setStartShootSpeedMulti(shootSpeedMulti);

            // The counts and delays are derived from the start values and not accumulated.
            // Soldiers spawn start + 5 * number, and delays shrink by 0.9^number, which is 0.729
            // at number 3.
            soldierFactoryEnemies.numberOfEnemiesToSpawn = soldierFactoryEnemies.startNumberOfEnemiesToSpawn + number * 5;
            soldierFactoryEnemies.infiniteFactoryDelay *= UMath.pow(0.9f, number);

            laserSubmarineFactoryEnemies.infiniteFactoryDelay = laserSubmarineFactoryEnemies.startInfiniteFactoryDelay * UMath.pow(0.9f, number);

            shootSpeedMulti = startShootSpeedMulti + number * 0.1f;
        }
        else if (counterCurrentSet == 2)
        {
            // Set 2 gives enemies shields on background 2. Its fixed goal comes from a coin flip
            // further down.
            addShieldsToEnemies = true;
            backgroundIndex = 2;

            setBackgroundByIndex(backgroundIndex);
            setWaterZones(backgroundIndex);

            // WORLD 2

            addWave(6, 2f, 0.7f, 1.0f, 1);
            addWave(3, 3f, 2f, -1, 1);
            addWave(7, 2f, 0.9f, 1.2f, 1);
            addWave(3, 3f, 2f, -1, 1);

            soldierFactoryEnemies2 = FlxNew.Create<EnemyFactory>(false);
            soldierFactoryEnemies2.Construct(typeof(SoldierSwimmer), 40, 0.01f, true, false, 20.0f);
            soldierFactoryEnemies2.infinite = true;
            soldierFactoryEnemies2.infiniteFactoryDelay = 3f;
            enemyFactories.Add(soldierFactoryEnemies2);

            List<object> newEnemySetInfinite2 = new List<object>();
            newEnemySetInfinite2.Add(typeof(LaserSubmarineArmored));
            newEnemySetInfinite2.Add(typeof(LaserSubmarineArmored));
            addEnemySet(newEnemySetInfinite2);

            // One side is survive 8 seconds with progress reset on shooting. The other is kill 12
            // with reset on overdrive. Only the second side updates the local goalType, so after
            // the first the end-of-method checks still see the drawn type.
            if (UMath.random() > 0.5f)
            {
                setGoal(Level.GOAL_SURVIVE_X_SECONDS, 8);
                resetProgressWhenShooting = true;
            }
            else
            {
                resetProgressWhenUseOverdrive = true;
                setGoal(Level.GOAL_KILL_ALL, 12);
                goalType = Level.GOAL_KILL_ALL;
            }
            specialEnviromentChargeMultiplier = 2;

            // Spawn speed is 2 + 0.1 * number, which is 2.3 at number 3.
            levelSpawnSpeedMulti = 2f + number * 0.1f;
            soldierFactoryEnemies2.infiniteFactoryDelay = soldierFactoryEnemies2.startInfiniteFactoryDelay * UMath.pow(0.9f, number);
            soldierFactoryEnemies2.numberOfEnemiesToSpawn = soldierFactoryEnemies2.startNumberOfEnemiesToSpawn + number * 5;
        }
        else if (counterCurrentSet == 3)
        {
            clearWaves();

            // Set 3 uses background 3 or 4, from a rounded random value.
            backgroundIndex = (int)UMath.round(UMath.random(3, 4));
            setBackgroundByIndex(backgroundIndex);
            setWaterZones(backgroundIndex);

            nukeTankSpawnPositionIndex = 20;

            // WORLD 3

            addWave(3, 1, 1, 1.6f, 1);
            addPeakWave(3, 1, 2, 0.5f);
            addWave(5, 2f, 0.6f, 0.9f, 1);
            addWave(3, 3f, 1.5f, -1, 1);
            addWave(6, 2f, 0.7f, 1.0f, 1);
            addPeakWave(3, 1, 2, 0.5f, false);
            addWave(3, 3f, 2f, -1, 1);
            addWave(7, 2f, 0.9f, 1.2f, 1);
            addWave(3, 3f, 2f, -1, 1);

            // A coin flip picks the enemy mix. One side pairs nuke tanks with camera enemies. The
            // avoid-based side pairs them with airplanes and also gets a faster ally spawner, the
            // hard settings and full nuke tank health further down.
            bool isAvoidMiniGameBased = UMath.random() < 0.5f;

            if (!isAvoidMiniGameBased)
            {
                List<object> newEnemySetInfinite1 = new List<object>();
                newEnemySetInfinite1.Add(typeof(NukeTank));
                newEnemySetInfinite1.Add(typeof(NukeTank));
                newEnemySetInfinite1.Add(typeof(BasicCameraEnemy));
                addEnemySet(newEnemySetInfinite1);

                List<object> newEnemySetInfinite11 = new List<object>();
                newEnemySetInfinite11.Add(typeof(BasicCameraEnemy));
                newEnemySetInfinite11.Add(typeof(NukeTank));
                addEnemySet(newEnemySetInfinite11);

                List<object> newEnemySetInfinite2 = new List<object>();
                newEnemySetInfinite2.Add(typeof(LaserSubmarine));
                newEnemySetInfinite2.Add(typeof(BasicCameraEnemy));
                newEnemySetInfinite2.Add(typeof(NukeTank));
                addEnemySet(newEnemySetInfinite2);

                List<object> newEnemySetInfinite22 = new List<object>();
                newEnemySetInfinite22.Add(typeof(NukeTank));
                newEnemySetInfinite22.Add(typeof(LaserSubmarine));
                addEnemySet(newEnemySetInfinite22);
            }
            else
            {
                List<object> newEnemySetInfinite12 = new List<object>();
                newEnemySetInfinite12.Add(typeof(AirPlane));
                newEnemySetInfinite12.Add(typeof(NukeTank));
                newEnemySetInfinite12.Add(typeof(AirPlane));
                addEnemySet(newEnemySetInfinite12);

                List<object> newEnemySetInfinite112= new List<object>();
                newEnemySetInfinite112.Add(typeof(AirPlane));
                newEnemySetInfinite112.Add(typeof(NukeTank));
                addEnemySet(newEnemySetInfinite112);

                List<object> newEnemySetInfinite2 = new List<object>();
                newEnemySetInfinite2.Add(typeof(LaserSubmarine));
                newEnemySetInfinite2.Add(typeof(AirPlane));
                newEnemySetInfinite2.Add(typeof(NukeTank));
                addEnemySet(newEnemySetInfinite2);

                List<object> newEnemySetInfinite22 = new List<object>();
                newEnemySetInfinite22.Add(typeof(NukeTank));
                newEnemySetInfinite22.Add(typeof(LaserSubmarine));
                addEnemySet(newEnemySetInfinite22);
            }

            EnemyFactory soldierFactoryWorld3 = FlxNew.Create<EnemyFactory>(false);
            soldierFactoryWorld3.Construct(typeof(SoldierSwimmer), 36, 0.01f, true, false, 20.0f);
            soldierFactoryWorld3.setupInfiniteSpawn(4, true);
            enemyFactories.Add(soldierFactoryWorld3);

            AllyEdgeSpawner allySpawner = FlxNew.Create<AllyEdgeSpawner>(false);
            allySpawner.Construct();
            // isMiddleTarget is assigned twice, and the later true is the value that stays.
            allySpawner.isMiddleTarget = false;
            allySpawner.index = 3;
            allySpawner.spawnSpeedMulti = 1.5f;
            allySpawner.spawnNumberAdd = 80;
            allySpawner.isMiddleTarget = true;
            game.backgroundLayer.add(allySpawner);
            addAllyEdgeSpawner(allySpawner);

            EnemyFactory propellerWorld3 = null;
            // On a coin flip, an extra NukeTank factory is added. setupInfiniteSpawn is called
            // with 2.6 and then again with 5 after the factory is added.
            if (UMath.random() > 0.5f)
            {
                propellerWorld3 = FlxNew.Create<EnemyFactory>(false);
                propellerWorld3.Construct(typeof(NukeTank), 1, 0.3f, false, false, 20.0f);
                propellerWorld3.setupInfiniteSpawn(2.6f, true);
                enemyFactories.Add(propellerWorld3);
                propellerWorld3.setupInfiniteSpawn(5, true);
            }
            if (UMath.random() > 0.5f)
            {
                soldierFactoryWorld3.setupInfiniteSpawn(2f, true);
            }

            setStartNukeTankHealthMulti(0.7f);
            if (isAvoidMiniGameBased)
            {
                allySpawner.spawnSpeedMulti = 3;
                SetHardDifficulty(1.1f, 0.95f, 1.34f, 2);
                setStartNukeTankHealthMulti(1.0f);
            }

            levelSpawnSpeedMulti *= 0.3f;
            setStartShootSpeedMulti(shootSpeedMulti);

            // Nuke tank health shrinks with difficulty. At number 3 with a start of 0.7, it is 0.7
            // * 0.729 ≈ 0.51.
            nukeTankHealthMulti = startNukeTankHealthMulti * UMath.pow(0.9f, number);
            if (propellerWorld3 != null)
            {
                propellerWorld3.infiniteFactoryDelay = propellerWorld3.startInfiniteFactoryDelay * UMath.pow(0.96f, number);

            }
            soldierFactoryWorld3.numberOfEnemiesToSpawn = soldierFactoryWorld3.startNumberOfEnemiesToSpawn + number * 5;


            // Uses number as an index into the static enemy sets. Only when that index exists,
            // every AirPlaneAvoidsWhenNear in that set is swapped for a plain AirPlane.
            int staticEnemiesSetIndexToUseToReplace = number;
            if (staticEnemiesSetIndexToUseToReplace < staticEnemiesSpawnTypes.Count)
            {
                List<object> newStaticEnemiesTypes = staticEnemiesSpawnTypes[staticEnemiesSetIndexToUseToReplace];
                for (int i = 0; i < newStaticEnemiesTypes.Count; i++)
                {
                    if (newStaticEnemiesTypes[i] == typeof(AirPlaneAvoidsWhenNear))
                    {
                        staticEnemiesSpawnTypes[staticEnemiesSetIndexToUseToReplace][i] = typeof(AirPlane);
                    }
                }
            }

            // The goal is rebuilt with goalCondition as the add. The current condition is stacked
            // on the base: if goalCondition holds 16, kill-all becomes 10 + 16 = 26.
            setupAddGoal(goalType, goalCondition);

            if (goalType == Level.GOAL_SAVE_PUSSIES)
            {
                if (resetConditionChance.getRndElement(true) == 1)
                {
                    // On a draw of 1, dead allies cost progress and the save target is reduced by
                    // half of the current condition.
                    reduceProgressWhenAllyDies = true;
                    setupAddGoal(goalType, -goalCondition * 0.5f);
                }
            }

        }
        else if (counterCurrentSet == 4)
        {
            clearWaves();

            // Background 8 has no water zones in setWaterZones, so set 4 plays without them. Its
            // only enemy set is a lone NukeTank.
            backgroundIndex = 8;
            setBackgroundByIndex(backgroundIndex);
            setWaterZones(backgroundIndex);

            List<object> newEnemySetInfinite2 = new List<object>();
            newEnemySetInfinite2.Add(typeof(NukeTank));
            addEnemySet(newEnemySetInfinite2);

            addWave(8, 2f, 0.7f, 1.0f, 1);
            addWave(3, 3f, 1.5f, -1, 1);
            addWave(6, 2f, 0.7f, 1.0f, 1);
            addWave(3, 3f, 2f, -1, 1);
            addWave(7, 2f, 0.9f, 1.2f, 1);
            addWave(3, 3f, 2f, -1, 1);

            if (UMath.random() > 0.5f)
            {
                setupAddGoal(Level.GOAL_KILL_ALL);
            }
            else
            {
                setupAddGoal(Level.GOAL_SCORE);
            }

            nukeTankHealthMulti = 0.4f;

            setStartLevelSpawningSpeed(1);
            globalSpawnSpeedMulti = 1.0f;
            // Spawn speed and movement speed grow with number from their start values: +0.2 and
            // +0.04 per step.
            levelSpawnSpeedMulti = startLevelSpawnSpeed + number * 0.2f;
            speedMulti = startSpeedMulti + number * 0.04f;
        }
        else if (counterCurrentSet == 5)
        {
            clearWaves();

            // WORLD 5

            backgroundIndex = 7;
            // Background 7 brings the six-zone water layout. This set also enables the ally stream
            // in update.
            setBackgroundByIndex(7);
            setWaterZones(7);

            EnemyFactory soldierFactoryWorld5 = FlxNew.Create<EnemyFactory>(false);
            soldierFactoryWorld5.Construct(typeof(Soldier), 48, 0.01f, true, false, 20.0f);
            soldierFactoryWorld5.setupInfiniteSpawn(1.5f, true);
            enemyFactories.Add(soldierFactoryWorld5);

            EnemyFactory laserSubmarineFactoryWorld5 = FlxNew.Create<EnemyFactory>(false);
            laserSubmarineFactoryWorld5.Construct(typeof(LaserSubmarine), 1, 0.01f, false, false, 20.0f);
            laserSubmarineFactoryWorld5.setupInfiniteSpawn(5.5f, true);
            enemyFactories.Add(laserSubmarineFactoryWorld5);

            List<object> newEnemySetInfinite12 = new List<object>();
            newEnemySetInfinite12.Add(typeof(AirPlane));
            newEnemySetInfinite12.Add(typeof(LaserSubmarine));
            newEnemySetInfinite12.Add(typeof(BasicTank));
            addEnemySet(newEnemySetInfinite12);

            List<object> newEnemySetInfiniteW1 = new List<object>();
            newEnemySetInfiniteW1.Add(typeof(LaserSubmarine));
            newEnemySetInfiniteW1.Add(typeof(AirPlane));
            newEnemySetInfiniteW1.Add(typeof(LaserSubmarine));
            addEnemySet(newEnemySetInfiniteW1);

            List<object> newEnemySetInfiniteW8 = new List<object>();
            newEnemySetInfiniteW8.Add(typeof(BasicTank));
            newEnemySetInfiniteW8.Add(typeof(LaserSubmarine));
            newEnemySetInfiniteW8.Add(typeof(BasicTank));
            newEnemySetInfiniteW8.Add(typeof(AirPlane));
            addEnemySet(newEnemySetInfiniteW8);

            List<object> newEnemySetInfiniteW9 = new List<object>();
            newEnemySetInfiniteW9.Add(typeof(BasicTank));
            newEnemySetInfiniteW9.Add(typeof(LaserSubmarine));
            newEnemySetInfiniteW9.Add(typeof(BasicTank));
            newEnemySetInfiniteW9.Add(typeof(AirPlane));
            addEnemySet(newEnemySetInfiniteW9);

            List<object> newEnemySetInfiniteW13 = new List<object>();
            newEnemySetInfiniteW13.Add(typeof(AirPlane));
            newEnemySetInfiniteW13.Add(typeof(BasicTank));
            newEnemySetInfiniteW13.Add(typeof(LaserSubmarine));
            addEnemySet(newEnemySetInfiniteW13);

            List<object> newEnemySetInfiniteW14 = new List<object>();
            newEnemySetInfiniteW14.Add(typeof(BasicTank));
            newEnemySetInfiniteW14.Add(typeof(LaserSubmarine));
            newEnemySetInfiniteW14.Add(typeof(BasicTank));
            newEnemySetInfiniteW14.Add(typeof(AirPlane));
            newEnemySetInfiniteW14.Add(typeof(LaserSubmarine));
            newEnemySetInfiniteW14.Add(typeof(AirPlane));
            addEnemySet(newEnemySetInfiniteW14);

            addWave(3, 1, 1, 1.6f, 1);
            addPeakWave(3, 1, 2, 0.5f);
            addWave(5, 2f, 0.6f, 0.9f, 1);
            addWave(3, 3f, 1.5f, -1, 1);
            addWave(6, 2f, 0.7f, 1.0f, 1);
            addPeakWave(3, 1, 2, 0.5f, false);
            addWave(3, 3f, 2f, -1, 1);
            addWave(7, 2f, 0.9f, 1.2f, 1);
            addWave(3, 3f, 2f, -1, 1);

            // A drawn save goal gets twice the current condition added. Otherwise there is a 40%
            // chance (random > 0.6) of a save goal of 120 + 150 = 270.
            if (goalType == Level.GOAL_SAVE_PUSSIES)
            {
                setupAddGoal(goalType, 2 * goalCondition);
            }
            else
            {       
                if (UMath.random() > 0.6f)
                {
                    setupAddGoal(Level.GOAL_SAVE_PUSSIES, 150);

                    if (resetConditionChance.getRndElement(true) == 1)
                    {
                        resetProgressWhenUseOverdrive = true;
                        // On a draw of 1, the save target drops by 0.6 of the current condition.
                        // If that is 270, the new target is 270 - 162 = 108.
                        setupAddGoal(Level.GOAL_SAVE_PUSSIES, -goalCondition * 0.6f);
                    }
                }
            }

            // Laser submarines get triple health, halved to 1.5 in score mode. Score mode instead
            // ramps spawn rate and speed per wave.
            laserSubmarineHealthMulti = 3;
            if (Level.isScoreMode)
            {
                laserSubmarineHealthMulti = 1.5f;
                addSpawnMultiPerWave = 0.35f;
                addSpeedMultiPerWave = 0.07f;
            }
            
            // The reduced spawn speed becomes the start value, and the final line rebuilds from
            // it: start + 0.4 * number.
            levelSpawnSpeedMulti *= 0.4f;
            setStartLevelSpawningSpeed(levelSpawnSpeedMulti);
            if (Level.isHardMode)
            {
                SetHardDifficulty(1.20f, 1.05f, 1.45f, 2);
            }
            setStartShootSpeedMulti(shootSpeedMulti);

            // Both world-5 factories get delays scaled by 0.94^number, which is about 0.83 at
            // number 3.
            laserSubmarineFactoryWorld5.infiniteFactoryDelay = laserSubmarineFactoryWorld5.startInfiniteFactoryDelay * UMath.pow(0.94f, number);

            shootSpeedMulti = startShootSpeedMulti + number * 0.1f;

            soldierFactoryWorld5.infiniteFactoryDelay = soldierFactoryWorld5.startInfiniteFactoryDelay * UMath.pow(0.94f, number);

            levelSpawnSpeedMulti = startLevelSpawnSpeed + number * 0.4f;
            speedMulti = startSpeedMulti + number * 0.03f;
        }
        else
        {
            // The fallback for any other set is a kill-all goal with a Soldier factory. Its enemy
            // sets use AirPlaneAvoidsWhenNear only outside hard mode, and hard mode uses plain
            // AirPlane.
            setupAddGoal(Level.GOAL_KILL_ALL);

            setupAddEnemyFactory(typeof(Soldier), 24, 0.02f, true, false, 50).setupInfiniteSpawn(3, true);

            if (!Level.isHardMode)
            {
                List<object> newEnemySetInfinite1 = new List<object>();
                newEnemySetInfinite1.Add(typeof(AirPlaneAvoidsWhenNear));
                newEnemySetInfinite1.Add(typeof(BasicTank));
                addEnemySet(newEnemySetInfinite1);

                List<object> newEnemySetInfinite11 = new List<object>();
                newEnemySetInfinite11.Add(typeof(AirPlaneAvoidsWhenNear));
                newEnemySetInfinite11.Add(typeof(AirPlane));
                addEnemySet(newEnemySetInfinite11);

                List<object> newEnemySetInfinite2 = new List<object>();
                newEnemySetInfinite2.Add(typeof(BasicTank));
                newEnemySetInfinite2.Add(typeof(BasicTank));
                newEnemySetInfinite2.Add(typeof(AirPlaneAvoidsWhenNear));
                addEnemySet(newEnemySetInfinite2);

                List<object> newEnemySetInfinite22 = new List<object>();
                newEnemySetInfinite22.Add(typeof(BasicTank)); 
                newEnemySetInfinite22.Add(typeof(BasicTank));
                newEnemySetInfinite22.Add(typeof(AirPlaneAvoidsWhenNear));
                addEnemySet(newEnemySetInfinite22);

                List<object> newEnemySetInfinite3 = new List<object>();
                newEnemySetInfinite3.Add(typeof(AirPlaneAvoidsWhenNear));
                newEnemySetInfinite3.Add(typeof(BasicTank));
                addEnemySet(newEnemySetInfinite3);

                List<object> newEnemySetInfinite4 = new List<object>();
                newEnemySetInfinite4.Add(typeof(BasicTank));
                newEnemySetInfinite4.Add(typeof(BasicTank));
                newEnemySetInfinite4.Add(typeof(AirPlane));
                newEnemySetInfinite4.Add(typeof(AirPlaneAvoidsWhenNear));
                addEnemySet(newEnemySetInfinite4);
            }
            else
            {
                List<object> newEnemySetInfinite1 = new List<object>();
                newEnemySetInfinite1.Add(typeof(AirPlane));
                newEnemySetInfinite1.Add(typeof(BasicTank));
                addEnemySet(newEnemySetInfinite1);

                List<object> newEnemySetInfinite2 = new List<object>();
                newEnemySetInfinite2.Add(typeof(AirPlane));
                newEnemySetInfinite2.Add(typeof(AirPlane));
                addEnemySet(newEnemySetInfinite2);

                List<object> newEnemySetInfinite3 = new List<object>();
                newEnemySetInfinite3.Add(typeof(BasicTank));
                newEnemySetInfinite3.Add(typeof(BasicTank));
                newEnemySetInfinite3.Add(typeof(AirPlane));
                addEnemySet(newEnemySetInfinite3);

                List<object> newEnemySetInfinite4 = new List<object>();
                newEnemySetInfinite4.Add(typeof(BasicTank));
                newEnemySetInfinite4.Add(typeof(BasicTank));
                newEnemySetInfinite4.Add(typeof(AirPlane));
                addEnemySet(newEnemySetInfinite4);

                List<object> newEnemySetInfinite5 = new List<object>();
                newEnemySetInfinite5.Add(typeof(AirPlane));
                newEnemySetInfinite5.Add(typeof(BasicTank));
                addEnemySet(newEnemySetInfinite5);

                List<object> newEnemySetInfinite7 = new List<object>();
                newEnemySetInfinite7.Add(typeof(BasicTank));
                newEnemySetInfinite7.Add(typeof(BasicTank));
                newEnemySetInfinite7.Add(typeof(AirPlane));
                newEnemySetInfinite7.Add(typeof(AirPlane));
                addEnemySet(newEnemySetInfinite7);
            }
        }

        if (!spawnBossFlag)
        {
            // In a non-boss round, a survive goal has a 70% chance (random > 0.3) of 25% faster
            // spawning. Its target drops by 6 seconds, which is 4 for the base of 10.
            if (goalType == Level.GOAL_SURVIVE_X_SECONDS && UMath.random() > 0.3f)
            {
                levelSpawnSpeedMulti = levelSpawnSpeedMulti + levelSpawnSpeedMulti * 0.25f;
                setupAddGoal(Level.GOAL_SURVIVE_X_SECONDS, -6);
            }
        }
        else
        {
            // The chance of a kill-boss goal grows with difficulty. The threshold is 0.75 - 0.05 *
            // number: 0.6 at number 3 (40%), 0.45 at number 6 (55%), and 0 from number 15 on.
            if (UMath.random() > 0.75f - number * 0.05f)
            {
                setGoal(Level.GOAL_KILL_BOSS, 1);
                goalType = Level.GOAL_KILL_BOSS;
            }
            else
            {
                if (goalType == Level.GOAL_SURVIVE_X_SECONDS)
                {
                    setGoal(Level.GOAL_SURVIVE_X_SECONDS, 14);
                }

                if (goalType == Level.GOAL_SCORE)
                {
                    setGoal(Level.GOAL_SCORE, 100000);
                }
            }

            // The water zone is recreated and WaterZone statics are reset before the boss
            // background's zones are added. The boss layout's zones are added after the water
            // zones from the chosen set.
            game.CreateWaterZone();
            WaterZone.resetStatics();

            // The boss background follows the boss count: 0 gives 6, 1 gives 4, 2 gives 0, 3 gives
            // 1, and any later round gives 6.
            if (bossCounter == 0)
            {
                backgroundIndex = 6;
            }
            else if (bossCounter == 1)
            {
                backgroundIndex = 4;
            }
            else if (bossCounter == 2)
            {
                backgroundIndex = 0;
            }
            else if (bossCounter == 3)
            {
                backgroundIndex = 1;
            }
            else if (bossCounter == 4)
            {
                backgroundIndex = 6;
            }
            else
            {
                backgroundIndex = 6;
            }

            setBackgroundByIndex(backgroundIndex);
            setWaterZones(backgroundIndex);

            // Goal conditions are cleared for score and kill-boss goals in boss rounds, after the
            // new goal has been set.
            if (goalType == Level.GOAL_SCORE || goalType == Level.GOAL_KILL_BOSS)
            {
                resetAllGoalConditions();
            }
        }
    }

    /// <summary>
    /// A BasicCameraEnemy spawn becomes six of them. Each one after the first is moved to the
    /// previous one's position, so all six sit where the first spawned. Every other type goes to
    /// the base spawn.
    /// </summary>
    protected override void spawnEnemyFinal(Type enemyType2)
    {
        if (enemyType2 == typeof(BasicCameraEnemy))
        {
            Enemy prevTempEnemy = null;
            for (int i = 0; i < 6; i++)
            {
                Enemy tempEnemy = spawnEnemy(enemyType2, true);
                if (prevTempEnemy != null)
                {
                    tempEnemy._x = prevTempEnemy._x;
                    tempEnemy._y = prevTempEnemy._y;
                }
                prevTempEnemy = tempEnemy;
            }
        }
        else
        {
            base.spawnEnemyFinal(enemyType2);
        }
    }
}
