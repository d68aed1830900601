/*
 * Runs a snow side mission whose goal is blowing off poison, played against two boss sets,
 * scripted waves and an endless stream of small airplanes. Normal mode adds three easier opening
 * waves. Hard mode doubles the poison goal of 150 and raises difficulty through SetHardDifficulty.
 * In infinite play each new wave raises the spawn and speed multipliers. At survival level 1 a
 * 90-point goal applies, and progress resets when overdrive is used.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSnowSideMissionPoisonStructures : Level
{
    private EnemyFactory eneFactory;
    private static ChanceStruct<int> sides;
    private int side;
    private int count;
    private float spawnAllyTimer;
    private int lastCatsSaved;

    public LevelSnowSideMissionPoisonStructures()
    {
    }

    /// <summary>
    /// Builds the side pool with each side 0–3 entered twice.
    /// </summary>
    static LevelSnowSideMissionPoisonStructures()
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
        sides = new ChanceStruct<int>(list, false);
    }

    public override void Construct()
    {
        Level.index = 0;
        base.Construct();
        addBackground(Data.instance.SpriteLevelBackgroundNew1,
            Data.instance.SpriteLevelBackgroundWaterTemplate, 1f, 1f);
        EnemyFactory factory;
        List<object> list = new List<object>();
        list.Add(typeof(EnemyBoss2ExtRandom5));
        list.Add(typeof(EnemyBoss2ExtRandom4));
        addEnemySet(list);
        // Only normal mode gets these three opening waves; both modes share the six that follow.
        if (!Level.isHardMode)
        {
            addWave(3f, 1f, 1f, 1.6f);
            addWave(5f, 2, 0.6f, 0.9f);
            addPeakWave(4, 6, 2f, 0.5f, true);
        }

        addWave(3f, 3, 1.5f);
        addWave(6f, 2, 0.7f, 1.0f);
        addWave(3f, 3, 2f);
        addPeakWave(4, 1, 8f, 0.5f);
        addWave(7f, 2, 0.9f, 1.2f);
        addWave(3f, 3, 2f);
        
        factory = FlxNew.Create<EnemyFactory>();
        factory.Construct(typeof(AirplaneSmall), 1, 0.02f, true, false, 20.0f, null, -1000f, null);
        // Marked infinite, this factory keeps sending a small airplane every 5 units of delay for
        // the whole level.
        factory.infinite = true;
        factory.infiniteFactoryDelay = 5;
        enemyFactories.Add(factory);
        setWeather();
        normalDifficultyGoal = 150f;

        if (Level.isHardMode)
        {
            SetHardDifficulty(1.2f, 1.05f, 1.45f, 2);
            // The hard goal is twice the normal one: 300 instead of 150.
            setGoal(Level.GOAL_BLOW_OFF_POISON, normalDifficultyGoal * 2f, true);
        }
        else
        {
            setGoal(Level.GOAL_BLOW_OFF_POISON, normalDifficultyGoal, true);
        }

        levelSpawnSpeedMulti = 2.0f;
        startLevel();
    }

    protected override void startNextWaveInInfiniteLevels(bool increaseGoalCount = true)
    {
        // Set before the base call so that the base wave step uses these increments.
        addSpawnMultiPerWave = 0.5f;
        addSpeedMultiPerWave = 0.1f;
        base.startNextWaveInInfiniteLevels(increaseGoalCount);

        if (survivalLevel == 1)
        {
            setGoal(Level.GOAL_BLOW_OFF_POISON, 90f, true);
            resetProgressWhenUseOverdrive = true;
        }
        else
        {
            // Cleared on every later survival level, so the overdrive penalty applies only at
            // level 1.
            resetProgressWhenUseOverdrive = false;
        }
    }

    public override void update()
    {
        base.update();
    }

    /// <summary>
    /// Spawns the given type directly through spawnEnemy without calling the base version, and
    /// discards the returned enemy.
    /// </summary>
    protected override void spawnEnemyFinal(System.Type enemyType2)
    {
        var enemy = spawnEnemy(enemyType2);
    }

    public override void enemyKilledSignal(Enemy enemy)
    {
        base.enemyKilledSignal(enemy);
    }
}
