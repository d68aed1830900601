/*
 * Runs an endless survival mode on top of Level. Each time a goal's progress completes, it saves
 * crowns, raises the survival level, clears the field with a nuke effect, wipes the per-goal state
 * and picks a new goal. endOfProgressHandler runs startNextWaveInInfiniteLevels and then NextGoal.
 * NextGoal in turn calls resetDifficulty, resetCurrentLevelData and setRandomLevel in that order,
 * and subclasses override setRandomLevel to build goals, waves, factories and enemy sets.
 * spawnEnemyFinal multiplies each spawn according to currentSpawnCountType. While the level runs,
 * update drives gas spawning and the refilling of tesla towers.
 */
using Rewired;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LevelSurvivalBase : Level
{
    /// <summary>
    /// Spawners created for the current goal; resetCurrentLevelData removes each one from the
    /// background layer and then replaces the list, so spawners last for one goal only.
    /// </summary>
    protected List<AllyEdgeSpawner> allyEdgeSpawnerList;
    protected float lastLevelScore;
    protected int counterCurrentSet;
    /// <summary>
    /// Filled by subclasses before base.Construct; setRandomLevel overrides draw counterCurrentSet
    /// from it.
    /// </summary>
    protected ChanceStruct<int> countersRandomSets;
    /// <summary>
    /// Raised by subclass goal setup and consumed by their update; both the flag and spawnBossTimer
    /// are cleared in resetCurrentLevelData.
    /// </summary>
    protected bool spawnBossFlag;
    protected float spawnBossTimer;
    protected bool goalDestroyTowers;
    protected string waveText = string.Empty;
    /// <summary>
    /// Offset added to the current level score for a GOAL_SCORE target, together with 5000 per
    /// survival level. With levelScore 10000 at survivalLevel 2 the target is 10000 + 35000 + 10000
    /// = 55000.
    /// </summary>
    protected float nextLevelScore = 35000;
    /// <summary>
    /// Highest crown count reached so far by this instance.
    /// </summary>
    private int lastCrownIndex;
    private int completedWavesCount = 0;
    /// <summary>
    /// Selects the group size in LOTS_OF_AT_SAME_PLACE mode and grows by one per group, so later
    /// groups get larger.
    /// </summary>
    protected int spawnCounter = 0;
    protected SpawnCountType currentSpawnCountType = SpawnCountType.NORMAL;
    /// <summary>
    /// Holds side 0 and side 1 twice each; SpawnPoisonGas treats 0 as the left edge and any other
    /// value as the right edge.
    /// </summary>
    protected static ChanceStruct<int> sides = new ChanceStruct<int>(new List<int>
		{
			0,
			0,
			1,
			1
		});

    public LevelSurvivalBase()
    {

    }

    /// <summary>
    /// The initial waves are added before startLevel. resetCurrentLevelData and setRandomLevel then
    /// set up the first goal, so subclasses must assign their own fields before calling this.
    /// </summary>
    public override void Construct()
    {
        base.Construct();

        isSurvival = true;

        addWave(3, 1, 1f, 1.6f, 1, 0);
        addWave(5, 2, 0.6f, 0.9f, 1, 0);
        addWave(3, 3, 1.5f, -1, 1, 0);
        addWave(6, 2, 0.7f, 1f, 1, 0);
        addWave(3, 3, 2, -1, 1, 0);
        addWave(7, 2, 0.9f, 1.2f, 1, 0);
        addWave(3, 3, 2, -1, 1, 0);
        startLevel();
        resetCurrentLevelData();
        setRandomLevel();
    }

    /// <summary>
    /// gl accumulates time toward the next tesla tower spawn. Both gas spawners drain the same
    /// gasTimer.
    /// </summary>
    protected float gl = 0;
    protected float gasTimer = 0;
    protected bool spawningPoisonGas = false, spawningSmokeGas = false;

    /// <summary>
    /// Replaces both lists so that later addWave calls define this goal's wave sequence from
    /// scratch.
    /// </summary>
    public void clearWaves()
    {
        waves = new List<FlxBasic>();
        startWaves = new List<FlxBasic>();
    }

    /// <summary>
    /// Gives one crown per three levels, capped before flooring. For input 7: 7 / 3f = 2.33, min
    /// with the cap, floor gives 2.
    /// </summary>
    public static int calculateCurrentCrownsNumber(int survivalLevelPlusOne)
    {
        return UMath.floor(UMath.min(Const.MAX_CROWNS_PER_LEVEL, survivalLevelPlusOne / 3f));
    }

    /// <summary>
    /// Per-goal bookkeeping and crown saving. Scoring is switched off here and switched back on
    /// later by resetCurrentLevelData.
    /// </summary>
    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        game.bossHealthBar = null;
        bossDestroyedPercentage = 0;

        totalTasksFinishedInRowThisPlay++;

        game.saveScore();

        tasksCompletedCount++;

        goalsCompletedCount++;

        game.scoringEnabled = false;
        scoreAtStartOfWave = saveData.levelScore;

        resetProgress();

        // The + 1 counts the goal just finished; NextGoal raises survivalLevel only after this
        // method returns.
        int currentSurvivalLevel = level.survivalLevel + 1;
        int currentCrownsCount = calculateCurrentCrownsNumber(currentSurvivalLevel);

        int highscoreCrownsCount = saveData.read<int>(SaveData.HIGHSCORE_CROWNS_COUNT + Level.buttonName);
        int newCrownsCount = currentCrownsCount;
        // Difference against the best crown count stored for this level button. With a stored best
        // of 1 and a current count of 3, diff is 2, and both the per-level best and the total are
        // raised by 2.
        int diff = newCrownsCount - highscoreCrownsCount;

        if (newCrownsCount > Const.MAX_CROWNS_PER_LEVEL)
        {
            newCrownsCount = Const.MAX_CROWNS_PER_LEVEL;
        }

        int totalCrowns = saveData.read<int>(SaveData.TOTAL_CROWNS);

        // Only a larger count is saved, so a weaker run never lowers the stored best or the total.
        if (newCrownsCount > highscoreCrownsCount)
        {
            crownsGainedInThisRun += diff;
            saveData.save<int>(SaveData.HIGHSCORE_CROWNS_COUNT + Level.buttonName, newCrownsCount);
            saveData.save<int>(SaveData.TOTAL_CROWNS, totalCrowns + diff);
        }

        if (totalCrowns + diff >= 10)
        {
            Achievements.SendAchievement(Achievements.ACHIEVEMENT_SKULLS_10);
        }

        if (newCrownsCount >= 3)
        {
            Achievements.SendAchievement(Achievements.ACHIEVEMENT_SKULLS_3_ANY);
        }

        bool mustgain = false;
        // Tracks in-run crown milestones, independent of the saved best.
        if (currentCrownsCount > lastCrownIndex)
        {
            lastCrownIndex = currentCrownsCount;
            mustgain = true;
        }
    }

    protected void addAllyEdgeSpawner(AllyEdgeSpawner edgeSpawner)
    {
        allyEdgeSpawnerList.Add(edgeSpawner);
    }

    /// <summary>
    /// Keeps goalsCompletedCount equal to this class's own tally of completed waves.
    /// </summary>
    protected void EndGoal()
    {
        completedWavesCount++;
        goalsCompletedCount = completedWavesCount;
    }

    /// <summary>
    /// survivalLevel is raised first so that resetDifficulty and setRandomLevel see the new level
    /// when they build the next goal.
    /// </summary>
    protected void NextGoal()
    {
        survivalLevel += 1;
        resetDifficulty();

        SFX.SurvivalNextWaveNotify();

        // Pooled object: Construct runs only on the first use of a pooled instance, while reset
        // runs every time.
        StartEndNukeExplosion snuke = game.startEndNukeExplosions.recycleFromThis(0);
        if (!snuke._constructed)
        {
            snuke.Construct();
        }
        snuke.reset();
        snuke.killAllAtEndOfExplosion = true;
        game.scoringEnabled = false;
        FlxG.camera.shake(0.01f, 0.3f);
        game.createWaterSplash(snuke, 2.4f);

        resetCurrentLevelData();
        setRandomLevel();
    }


    /// <summary>
    /// Restores the baseline multipliers and clears every progress-reset rule, so the modifiers of
    /// the previous goal do not carry into the next one.
    /// </summary>
    protected virtual void resetDifficulty()
    {
        startSpeedMulti = speedMulti = 0.8f;
        startShootSpeedMulti = shootSpeedMulti = 1;
        startNukeTankHealthMulti = nukeTankHealthMulti = 1;
        startLevelSpawnSpeed = levelSpawnSpeedMulti = 1;
        healthMulti = 1;
        globalSpawnSpeedMulti = 1;
        scoreMulti = 0.1f;
        resetProgressWhenAllyDies = resetProgressWhenUseOverdrive = resetProgressWhenHit = resetProgressWhenTowerDestroyed = resetProgressWhenShooting = resetProgressWhenNotShooting = reduceProgressWhenAllyDies = resetProgressWhenAllyDies = false;
    }

    /// <summary>
    /// The base version always sets a kill-all goal; subclasses replace this choice.
    /// </summary>
    protected virtual void setRandomLevel()
    {
        int rnd = 0;

        if (rnd == 0)
        {
            setupAddGoal(Level.GOAL_KILL_ALL);
        }
        else if (rnd == 1)
        {
        }
    }

    /// <summary>
    /// The target is a fixed amount per goal type plus goalConditionAdd, and types not listed fall
    /// back to 12. A kill-all goal with an add of 18 needs 30 kills. goalType is stored after
    /// setGoal, so a later call overwrites an earlier one.
    /// </summary>
    protected virtual void setupAddGoal(int goalType, float goalConditionAdd = 0, string forceGoalText = "")
    {
        if (goalType == Level.GOAL_SCORE)
        {
            // The score target is relative to the current score, so it is always ahead of the
            // player at the moment it is set.
            setGoal(goalType, (saveData.levelScore + nextLevelScore + goalConditionAdd + 5000 * survivalLevel), true, forceGoalText);
        }
        else if (goalType == Level.GOAL_KILL_ALL)
        {
            setGoal(goalType, 12 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_DEFLECT_BULLETS)
        {
            setGoal(goalType, 100 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_SURVIVE_X_SECONDS)
        {
            setGoal(goalType, 16 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_SAVE_PUSSIES)
        {
            setGoal(goalType, 50 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_KILL_WITH_PROPELLERS)
        {
            setGoal(goalType, 8 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_KILL_SOLDIERS_WITH_PROPELLERS)
        {
            setGoal(goalType, 4 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_RAISE_COMBO)
        {
            setGoal(goalType, 36 + goalConditionAdd, true, forceGoalText);
        }
        else if (goalType == Level.GOAL_BLOW_OFF_POISON)
        {
            setGoal(goalType, 80 + goalConditionAdd, true, forceGoalText);
        }
        else
        {
            setGoal(goalType, 12 + goalConditionAdd, true, forceGoalText);
        }

        this.goalType = goalType;
    }

    /// <summary>
    /// Creates and constructs the spawner, adds it to the background layer and registers it, so
    /// resetCurrentLevelData can remove it when the goal changes.
    /// </summary>
    protected void setupAddAllySpawner(float x, float y, float targetX, float targetY, int spawnSpeedMulti, int spawnNumberAdd, bool isMiddleTarget)
    {
        AllyEdgeSpawner addedThing = FlxNew.Create<AllyEdgeSpawner>(false);
        addedThing.Construct();
        addedThing.isMiddleTarget = isMiddleTarget;
        game.backgroundLayer.add(addedThing);

        addedThing.spawnSpeedMulti = spawnSpeedMulti;
        addedThing.spawnNumberAdd = spawnNumberAdd;
        addAllyEdgeSpawner(addedThing);
    }

    protected void setupAddEnemySet(params object[] enemyTypes)
    {
        List<object> newPossibleTypeOfEnemies = new List<object>();
        foreach (object enemyType in enemyTypes)
        {
            newPossibleTypeOfEnemies.Add(enemyType);
        }

    }


    /// <summary>
    /// Factories go into enemyFactories, which resetCurrentLevelData replaces, so a factory lives
    /// for one goal.
    /// </summary>
    protected EnemyFactory setupAddEnemyFactory(Type enemyType, int numberOfEnemiesToSpawnAtOnce = 2, float spawnDelayBetweenEachSingleEnemySpawn = 0.3f, bool spawnFromSameSpot = true, bool stopNormalSpawn = true, float spawnRadius = 20, Point spawnSpot = null, float direction = -1000)
    {
        var enemyFactory = FlxNew.Create<EnemyFactory>(false).Construct(enemyType, numberOfEnemiesToSpawnAtOnce, spawnDelayBetweenEachSingleEnemySpawn, spawnFromSameSpot, stopNormalSpawn, spawnRadius, spawnSpot, direction);
        enemyFactories.Add(enemyFactory);
        return enemyFactory;
    }


    /// <summary>
    /// NORMAL spawns one enemy. EQUAL_TO_SURVIVAL_LEVEL_AT_ONCE spawns max(survivalLevel / 3, 1)
    /// enemies, for example 2 at survivalLevel 7. LOTS_OF_AT_SAME_PLACE spawns a clustered group
    /// whose size and health come from spawnCounter.
    /// </summary>
    protected override void spawnEnemyFinal(Type enemyType2)
    {
        if (currentSpawnCountType == SpawnCountType.NORMAL)
        {
            base.spawnEnemyFinal(enemyType2);
        }
        else if (currentSpawnCountType == SpawnCountType.EQUAL_TO_SURVIVAL_LEVEL_AT_ONCE)
        {
            for (int i = 0; i < Math.Max(survivalLevel / 3, 1); i++)
            {
                base.spawnEnemyFinal(enemyType2);
            }
        }
        else if (currentSpawnCountType == SpawnCountType.LOTS_OF_AT_SAME_PLACE)
        {
            Enemy previousEnemy = null;
            int maxEnemy = 1;
            float healthMultiAdd = 1;
            // Table of group sizes and health factors by spawnCounter; past 37 the size grows by
            // one every 4 spawns.
            if (spawnCounter < 2)
            {
                maxEnemy = 2;
                healthMultiAdd = 0.75f;
            }
            else if (spawnCounter < 4)
            {
                maxEnemy = 3;
                healthMultiAdd = 0.5f;
            }
            else if (spawnCounter < 6)
            {
                maxEnemy = 4;
                healthMultiAdd = 0.4f;
            }
            else if (spawnCounter < 9)
            {
                maxEnemy = 6;
                healthMultiAdd = 0.3f;
            }
            else if (spawnCounter < 12)
            {
                maxEnemy = 7;
                healthMultiAdd = 0.3f;
            }
            else if (spawnCounter < 15)
            {
                maxEnemy = 8;
                healthMultiAdd = 0.3f;
            }
            else if (spawnCounter < 18)
            {
                maxEnemy = 9;
                healthMultiAdd = 0.3f;
            }
            else if (spawnCounter < 22)
            {
                maxEnemy = 10;
                healthMultiAdd = 0.3f;
            }
            else if (spawnCounter < 27)
            {
                maxEnemy = 11;
                healthMultiAdd = 0.3f;
            }
            else if (spawnCounter < 32)
            {
                maxEnemy = 12;
                healthMultiAdd = 0.3f;
            }
            else if (spawnCounter < 37)
            {
                maxEnemy = 13;
                healthMultiAdd = 0.3f;
            }
            else
            {
                maxEnemy = 13 + UMath.floor((spawnCounter - 37) / 4);
                healthMultiAdd = 0.3f;
            }
            // After these adjustments, spawnCounter 40 gives 13 + (3 / 4 = 0) + 2 = 15 enemies
            // with a health factor of 0.3 × 0.75 = 0.225.
            maxEnemy += 2;
            healthMultiAdd *= 0.75f;
            spawnCounter++;

            // A single group index is shared by every enemy in this batch.
            int gEnemyIndex = Enemy.increaseAndGetGroupEnemyIndex();

            for (int i = 0; i < maxEnemy; i++)
            {
                Enemy enemy = spawnEnemy(enemyType2, true);
                float distance = 70f;
                float direction = enemy.angleTowards(FlxG.center, FlxG.center);

                enemy.x += lengthdir_x(distance, direction);
                enemy.y += lengthdir_y(distance, direction);
                // With a factor of 0.225, each enemy starts at 0.3375 of its startHealth. That
                // value is further multiplied by scaleclamp of survivalLevel with bounds 4, 8, 1
                // and 1.3.
                enemy.health = 1.5f * enemy.startHealth * healthMultiAdd * scaleclamp(survivalLevel, 4f, 8f, 1f, 1.3f);

                enemy.enemyGroupIndex = gEnemyIndex;
                enemy.spawnPoint.zoneWidthAdd = enemy.spawnPoint.zoneHeightAdd = 100;

                if (enemy != null)
                {
                    // Each enemy is reported to the current wave. If the wave finishes partway
                    // through the batch, the next wave is selected and the remaining enemies count
                    // toward it.
                    waveFinished = wave.signalEnemySpawn(enemy);
                    if (waveFinished)
                    {
                        selectNextWave();
                    }
                }

                enemy.ammoSpawnNumber = 2;

                // The first enemy keeps its spawn placement. Each later one lands within ±63 (0.9
                // × 70) of the previous enemy and copies its angle and speed, so the batch travels
                // together.
                if (previousEnemy != null)
                {
                    enemy._x = previousEnemy._x + randomRange(distance * 0.9f, -distance * 0.9f);
                    enemy._y = previousEnemy._y + randomRange(distance * 0.9f, -distance * 0.9f);
                    enemy.direction = enemy.angle = previousEnemy.angle;
                    enemy.setVelocity(previousEnemy.speed, enemy.direction);
                }
                previousEnemy = enemy;
            }
        }
    }

    public override void startLevel()
    {
        base.startLevel();
    }

    protected override void setGoal(int goalType, float goalCondition, bool resetMenuProgress = true, string forceGoalText = "")
    {
        base.setGoal(goalType, goalCondition, resetMenuProgress, forceGoalText);
    }

    /// <summary>
    /// Only gases that are off screen are killed; visible gas is left alone.
    /// </summary>
    protected void destroyGas()
    {
        foreach (Gas gas in game.gases.members)
        {
            if (gas != null && gas.exists && !gas.simpleOnScreen(true))
            {
                gas.kill();
            }
        }
    }

    /// <summary>
    /// Clears all per-goal state and must run before setRandomLevel, which fills the fresh lists
    /// again.
    /// </summary>
    protected virtual void resetCurrentLevelData()
    {
        destroyGas();
        game.enemyBoss2List = new List<EnemyBoss2>();
        game.finalEnemyBoss2List = new List<FinalEnemyBoss2>();

        setEnemyBoss2DifficultyToZero = false;
        isBossLevel = false;
        bossDestroyedPercentage = 0;
        killingTowersOnlyCounts = false;
        isTowersDestroyingLevel = false;
        goalDestroyTowers = false;

        isHardMode = false;

        // Scoring is off while enemies and enemy bullets are wiped, so the clear awards no points;
        // it is switched back on right after.
        game.scoringEnabled = false;

        game.enemies.killAllMembers();

        game.eBullets.killAllMembers();

        game.scoringEnabled = true;

        lastLevelScore = nextLevelScore;

        resetProgressWhenUseOverdrive = resetProgressWhenShooting = resetProgressWhenAllyDies = reduceProgressWhenAllyDies = false;

        currentProgressOfGoal = 0;
        currentSpawnCountType = SpawnCountType.NORMAL;

        poisonNukeTrucksGasCountPerSpawn = 6;

        game.CreateWaterZone();
        WaterZone.resetStatics();

        nukeTankSpawnPositionIndex = 0;

        tempHealthMulti = 1;

        waveText = string.Empty;

        addShieldsToEnemies = false;

        spawningSmokeGas = false;
        spawningPoisonGas = false;

        nukeSpawner = null;

        setWeather();

        poisonGasesBlownOffCount = 0;

        level.enemiesKilled = 0;
        level.timePassed = 0;
        level.catsSaved = 0;
        level.isTimedLevel = false;
        level.currentProgressOfGoal = 0f;
        level.percentageComplete = 0f;

        goalDestroyTowers = false;

        if (allyEdgeSpawnerList != null)
        {
            foreach (AllyEdgeSpawner aspawner in allyEdgeSpawnerList)
            {
                if (aspawner != null)
                {
                    game.backgroundLayer.remove(aspawner, true);
                }
            }
        }
        allyEdgeSpawnerList = new List<AllyEdgeSpawner>();

        // New empty spawn-type lists, limits and factories, so none of the previous goal's setup
        // remains.
        staticEnemiesSpawnTypes = new List<List<object>>();
        enemyLimits = new List<EnemyLimit>();
        enemyFactories = new List<EnemyFactory>();
        enemiesSpawnTypes = new List<List<object>>();
        currentEnemySpawnTypes = new Chance<object>(new List<object>());

        kamikazeSoldiersReleaseBullets = false;

        tankHealthMulti = 1f;

        forcingEnemySpawnWithoutEntryTimerAllowed = true;
        spawnBossFlag = false;
        spawnBossTimer = 0f;
    }

    /// <summary>
    /// Crowns and counters are recorded before NextGoal raises survivalLevel and rebuilds the goal.
    /// </summary>
    protected override void endOfProgressHandler()
    {
        startNextWaveInInfiniteLevels();

        NextGoal();
    }

    /// <summary>
    /// During a tower goal only kills tagged as tesla towers count, and the base handler is skipped
    /// entirely.
    /// </summary>
    public override void enemyKilledSignal(Enemy enemy)
    {
        if (goalDestroyTowers)
        {
            if (enemy.tag == "TESLA TOWER")
            {
                enemiesKilled++;
            }
        }
        else
        {
            base.enemyKilledSignal(enemy);
        }
    }

    /// <summary>
    /// Nothing below runs before the level starts or after it is completed.
    /// </summary>
    public override void update()
    {
        base.update();

        if (!game.levelStarted || levelCompleted)
        {
            return;
        }

        if (spawningSmokeGas)
        {
            SpawnSmokeGas();
        }
        if (spawningPoisonGas)
        {
            SpawnPoisonGas();
        }

        if (goalDestroyTowers)
        {
            if (game.levelStarted && !levelCompleted)
            {
                int teslaCount = 0;

                for (int i = 0; i < game.teslaTowers.members.Count; i++)
                {
                    TeslaTower teslaTower = game.teslaTowers.members[i];
                    if (teslaTower != null && teslaTower.exists)
                    {
                        teslaCount++;
                    }
                }

                // Fewer living towers refill faster. gl reaches 2 after elapsed time totalling
                // about 0.67 with no towers, 2.86 with one and 10 with two. At three or more
                // towers gl stops growing and nothing spawns.
                if (teslaCount == 0)
                {
                    gl += 3 * timeElapsed;
                }
                else if (teslaCount == 1)
                {
                    gl += 0.7f * timeElapsed;
                }
                else if (teslaCount == 2)
                {
                    gl += 0.2f * timeElapsed;
                }

                if (teslaCount < 3)
                {
                    if (gl >= 2)
                    {
                        gl = 0;
                        level.spawnEnemy(typeof(TeslaTower));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Capped at 80 living poison gases. The timer drains three times as fast as elapsed time, and
    /// any negative leftover carries into the next interval. The interval of 1 to 1.5 is divided by
    /// scaleclamp of goal progress with output bounds 1 and 4.
    /// </summary>
    protected void SpawnPoisonGas()
    {
        if (game.poisonGases.countLiving() < 80)
        {
            gasTimer -= 3 * timeElapsed;
            if (gasTimer <= 0)
            {
                gasTimer += (1f + UMath.random() * 0.5f) / scaleclamp(getGoalProgress(), 0f, 1f, 1f, 4f);
                GasPoison ngs = game.poisonGases.recycleFromThis(0);
                if (!ngs._constructed)
                {
                    ngs.Construct();
                }
                ngs.reset();
                int side = sides.getRndElement();
                // Side 0 starts just past the left edge and moves at direction 0. Any other side
                // starts at x 580 and moves at 180. Speed is 50 to 100 and y is 50 to 530.
                if (side == 0)
                {
                    ngs.x = -ngs.width;
                    ngs.setVelocity(50 + UMath.random() * 50, 0);
                }
                else
                {
                    ngs.x = 580;
                    ngs.setVelocity(50 + UMath.random() * 50, 180);
                }
                ngs._y = 50 + UMath.random() * 480;
            }
        }
    }

    /// <summary>
    /// Same pacing as SpawnPoisonGas but draining at elapsed-time rate, with a cap of 80 living
    /// gases. Each gas is placed at random inside the square from 116 to 464 on both axes.
    /// </summary>
    protected void SpawnSmokeGas()
    {
        if (game.shieldGases.countLiving() < 80)
        {
            gasTimer -= 1 * timeElapsed;
            if (gasTimer <= 0)
            {
                gasTimer += (1f + UMath.random() * 0.5f) / scaleclamp(getGoalProgress(), 0f, 1f, 1f, 4f);
                GasBlack ngs = game.shieldGases.recycleFromThis(0);
                if (!ngs._constructed)
                {
                    ngs.Construct();
                }
                ngs.reset();
                ngs._x = randomRange(116, 464);
                ngs._y = randomRange(116, 464);
            }
        }
    }
}
