/*
 * Runs a snow level whose goal is saving cats (GOAL_SAVE_PUSSIES), while allies stream in from one
 * screen edge and enemies arrive from the opposite edge. Construct builds a single boss-type enemy
 * set, the wave list (with three extra opening waves outside hard mode) and a small-planes factory
 * whose spawn callback is calculatePositionWhenSpawning. update counts saved cats, feeds allies in
 * on a timer, and draws a new side from the sides table after more than 50 saves. The factory
 * callback and spawnEnemyFinal both read the same side field, so enemy entry follows each switch.
 * From survival level 3, calculateDifficulty speeds up planes, spawning and ally flow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSnowAliensAndAllias : Level
{
    private EnemyFactory smallPlanesFactory;

    private int spawnAllyLimitAdd = 0;

    private float spawnAllySpawnSpeedAdd = 0f;

    /// <summary>
    /// Each of the four sides is listed twice, so no side is weighted above another.
    /// </summary>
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
    }, false);

    private int side;

    private int count;

    private float spawnAllyTimer;

    private int lastCatsSaved;

    public override void Construct()
    {
        index = 0;
        base.Construct();
        addBackground(Data.instance.SpriteLevelBackgroundNew1, Data.instance.SpriteLevelBackgroundWaterTemplate, 1f, 1f, false);
        List<object> list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtRandom));
        addEnemySet(list);
        if (!isHardMode)
        {
            // These three opening waves are skipped in hard mode, where the level begins at the
            // wave below.
            addWave(3f, 1f, 1f, 1.6f, 1, 0, 1f);
            addWave(5f, 2f, 0.6f, 0.9f, 1, 0, 1f);
            addPeakWave(4, 6, 2f, 0.5f, true);
        }
        addWave(3f, 3f, 1.5f, -1f, 1, 0, 1f);
        addWave(6f, 2f, 0.7f, 1f, 1, 0, 1f);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        addPeakWave(4, 1, 8f, 0.5f, false);
        addWave(7f, 2f, 0.9f, 1.2f, 1, 0, 1f);
        addWave(3f, 3f, 2f, -1f, 1, 0, 1f);
        smallPlanesFactory = FlxNew.Create<EnemyFactory>(false);
        smallPlanesFactory.Construct(typeof(AirplaneSmall), 3, 0.2f, true, false, 20f, null, -1000f, new Action<Enemy>(calculatePositionWhenSpawning));
        smallPlanesFactory.setupInfiniteSpawn(7f, true);
        enemyFactories.Add(smallPlanesFactory);
        setWeather();
        normalDifficultyGoal = 200f;
        if (isHardMode)
        {
            // Hard mode needs 400 saves and normal mode needs 340.
            SetHardDifficulty(1.2f, 1.05f, 1.45f, 2f);
            setGoal(GOAL_SAVE_PUSSIES, 400f, true, string.Empty);
        }
        else
        {
            setGoal(GOAL_SAVE_PUSSIES, 340f, true, string.Empty);
        }
        startLevel();
    }

    protected override void setStartDifficulty()
    {
        setStartLevelSpawningSpeed(3.5f);
        addSpawnMultiPerWave = 0.5f;
        addSpeedMultiPerWave = 0.1f;
    }

    protected override void calculateDifficulty()
    {
        base.calculateDifficulty();
        if (survivalLevel >= 3)
        {
            int levelsPastThree = survivalLevel - 3;
            // Example at survival level 5: levelsPastThree is 2, so the plane delay becomes 0.9025
            // of its start value and levelSpawnSpeedMulti becomes 3.2. The ally limit rises to 15
            // + 6 = 21, and the ally timer rate rises to 2 + 1 = 3 per second.
            smallPlanesFactory.infiniteFactoryDelay = smallPlanesFactory.startInfiniteFactoryDelay * UMath.pow(0.95f, levelsPastThree);
            levelSpawnSpeedMulti = 3f + (float)levelsPastThree * 0.1f;
            spawnAllyLimitAdd = levelsPastThree * 3;
            spawnAllySpawnSpeedAdd = (float)levelsPastThree * 0.5f;
        }
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        base.startNextWaveInInfiniteLevels(increaseGoalCount);
        if (survivalLevel == 1)
        {
            setGoal(GOAL_SAVE_PUSSIES, 220f, true, string.Empty);
            resetProgressWhenUseOverdrive = true;
        }
        else
        {
            resetProgressWhenUseOverdrive = false;
        }
    }

    public override void update()
    {
        base.update();
        // A drop in catsSaved is treated as a reset, so the whole new value is added; going from
        // 10 to 3 adds 3 to count.
        if (catsSaved > lastCatsSaved)
        {
            count += catsSaved - lastCatsSaved;
        }
        else if (catsSaved < lastCatsSaved)
        {
            count += catsSaved;
        }
        lastCatsSaved = catsSaved;
        int livingAllyCount = game.basicAllias.countLiving();
        // The living-ally cap only gates timer growth; a timer already above 0.03 still spawns one
        // ally even at the cap.
        if (livingAllyCount < 15 + spawnAllyLimitAdd)
        {
            spawnAllyTimer += (2f + spawnAllySpawnSpeedAdd) * timeElapsed;
        }
        // At most one ally spawns per frame. Subtracting 0.03 instead of zeroing the timer carries
        // the remainder into later frames.
        if (spawnAllyTimer > 0.03f)
        {
            float edgeMargin = 140f;
            float targetInset = 40f;
            spawnAllyTimer -= 0.03f;
            // Pooled allies can come back unconstructed, so Construct runs once for them before
            // reset restores their state.
            Ally ally = game.basicAllias.recycleFromThis(0);
            if (!ally._constructed)
            {
                ally.Construct();
            }
            ally.reset();
            ally.isSwimmer = false;
            ally.haveSwimoutTarget = false;
            // Each side starts the ally just outside one edge, at a random position kept 140 from
            // the ends. The ally then heads for a point 40 inside that edge on the same line.
            if (side == 0)
            {
                ally._x = randomRange(edgeMargin, FlxG.height - edgeMargin);
                ally._y = FlxG.height + ally.height;
                ally.targetX = ally._x;
                ally.targetY = FlxG.height - targetInset;
            }
            else if (side == 1)
            {
                ally._x = randomRange(edgeMargin, FlxG.height - edgeMargin);
                ally._y = -ally.height;
                ally.targetX = ally._x;
                ally.targetY = targetInset;
            }
            else if (side == 2)
            {
                ally._x = -ally.width;
                ally._y = randomRange(edgeMargin, FlxG.height - edgeMargin);
                ally.targetX = targetInset;
                ally.targetY = ally._y;
            }
            else if (side == 3)
            {
                ally._x = FlxG.height + ally.width;
                ally._y = randomRange(edgeMargin, FlxG.height - edgeMargin);
                ally.targetX = FlxG.height - targetInset;
                ally.targetY = ally._y;
            }
            // This check runs only on frames that spawn an ally. Because count restarts at 0, the
            // next switch needs another 51 saves.
            if (count > 50)
            {
                side = sides.getRndElement(true, false);
                count = 0;
            }
        }
    }
    
    public void calculatePositionWhenSpawning(Enemy ene)
    {
        // Placement mirrors the ally side. On side 0 allies enter from below and enemies from
        // above, and side 1 is the reverse. On side 2 allies enter from the left and enemies from
        // the right, and side 3 is the reverse.
        if (side == 0)
        {
            ene._x = randomRange(0f, FlxG.height);
            ene._y = randomRange(-40f, -80f);
        }
        else if (side == 1)
        {
            ene._x = randomRange(0f, FlxG.height);
            ene._y = randomRange(FlxG.height + 40f, FlxG.height + 80f);
        }
        else if (side == 3)
        {
            ene._x = randomRange(-40f, -80f);
            ene._y = randomRange(0f, FlxG.height);
        }
        else if (side == 2)
        {
            ene._x = randomRange(FlxG.height + 40f, FlxG.height + 80f);
            ene._y = randomRange(0f, FlxG.height);
        }
    }

    protected override void spawnEnemyFinal(Type enemyType2)
    {
        // Every regular level spawn is routed through the same edge placement as the plane
        // factory.
        Enemy ene = spawnEnemy(enemyType2, true);
        calculatePositionWhenSpawning(ene);
    }
}
