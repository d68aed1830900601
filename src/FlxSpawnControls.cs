/*
 * Defines spawn waves and spawn intensity settings. A Wave is set up by one of two Construct
 * overloads. The first picks a spawn-count or time goal from goalType and stores start and end
 * spawn speeds. The second sets up a wave that ends when few enemies are left alive. Spawning code
 * reports each spawn to signalEnemySpawn and each frame to signalTimePassed, which also move
 * spawnSpeed between the start and end values. A true result from either means the wave's goal is
 * met. reset restores the counters and the speed so a wave can run again. Intensity only pairs a
 * spawn speed with an enemy limit.
 */
using UnityEngine;

public class Wave : FlxBasic
{
    protected static int GOAL_TIME = 1;
    /// <summary>
    /// Has no initializer, so it is 0, the same as goalType's default. A wave built with goalType 0
    /// counts spawns.
    /// </summary>
    protected static int GOAL_SPAWN;
    public static int GOAL_ENEMIES_LIVING = 2;
    public int goalType;
    public float enemiesSpawned;
    public float enemiesSpawnGoal = 1;
    public float timePassed;
    public float timePassedGoal;
    public bool isPeak;

    public float maxEnemiesLimit = 3;
    public float spawnSpeed = 1;
    protected float startSpawnSpeed = 1;
    protected float endSpawnSpeed = 1;
    
    public float pauseLength = 1;
    public int spawnNumberAtOnce = 1;
    public int enemiesToSpawn;

    public int nextWaveWhenLessThan;
    public float forceNextSpawnTime;
    public float healthMulti = 1;

    public bool spawnedAll;

    public bool spawnFromSameSpot;

    public void Construct(float goalValue, float maxEnemiesLimit, float startSpawnSpeed= 1, int spawnNumberAtOnce = 1, float endSpawnSpeed = -1, int goalType = 0, float pauseLength = 1)
    {
        Construct();
        this.goalType = goalType;
        // goalValue is an enemy count for GOAL_SPAWN. For any other goalType it is a duration that
        // signalTimePassed compares against accumulated FlxG.elapsed.
        if(goalType == GOAL_SPAWN)
            enemiesSpawnGoal = goalValue;
		else
		 timePassedGoal = goalValue;

        this.startSpawnSpeed = spawnSpeed = startSpawnSpeed;
        // A value of -1 means no end speed was given, so the speed stays constant. For example,
        // Construct(10, 3, 2) gives start = end = 2.
        if (equal(endSpawnSpeed, -1, 0.0001f))
            endSpawnSpeed = startSpawnSpeed;

        this.endSpawnSpeed = endSpawnSpeed;
        if (this.startSpawnSpeed > 3)
            isPeak = true;
        else
            isPeak = false;

        this.maxEnemiesLimit = maxEnemiesLimit;

        this.pauseLength = pauseLength;
        this.spawnNumberAtOnce = spawnNumberAtOnce;
        if (this.spawnNumberAtOnce > 1)
        {
            Debug.LogWarning("SPAWNING MORE THAN 1 AT ONCE = AS IT WASN'T BEFORE!!");
        }
    }

    public void Construct(int enemiesToSpawn, int nextWaveWhenLessThan, float forceNextSpawnTime, float healthMulti, bool spawnFromSameSpot)
    {
        Construct();
        goalType = GOAL_ENEMIES_LIVING;
        this.enemiesToSpawn = enemiesToSpawn;
        this.nextWaveWhenLessThan = nextWaveWhenLessThan;
        this.forceNextSpawnTime = forceNextSpawnTime;
        this.spawnFromSameSpot = spawnFromSameSpot;
        // Living-enemy waves keep spawnSpeed at 1 and a limit of 30, because neither signal method
        // rescales speed for this goal type.
        startSpawnSpeed = spawnSpeed = endSpawnSpeed = 1;
        maxEnemiesLimit = 30;
        // A zero healthMulti is replaced by the reciprocal of the count. For example, 4 enemies
        // gives 0.25.
        if (UMath.floatsEqual(healthMulti, 0, 0.001f))
            this.healthMulti = 1.0f / enemiesToSpawn;
        else
            this.healthMulti = healthMulti;
    }

    public override void reset()
    {
        enemiesSpawned = 0;
        timePassed = 0;
        // Puts spawnSpeed back to the start value so that the speed ramp starts over.
        spawnSpeed = startSpawnSpeed;
        spawnedAll = false;
    }

    public bool signalEnemySpawn(Enemy enemy)
	{
		if (goalType == GOAL_SPAWN)
		{
		    enemiesSpawned++;
		    // spawnSpeed is recomputed from the new count, the goal and the start and end speeds
		    // before the goal check. With a goal of 5, the fifth call returns true.
		    spawnSpeed = PH.scaleclamp(enemiesSpawned, 0, enemiesSpawnGoal, startSpawnSpeed, endSpawnSpeed);
		    if (enemiesSpawned >= enemiesSpawnGoal)
		    {
				
                return true;
            }
		    return false;
		}
        else if(goalType == GOAL_ENEMIES_LIVING)
        {
            // A spawn ends this kind of wave only when spawnedAll is set and the living count is
            // at or below nextWaveWhenLessThan. For example, with 2 the wave ends once 2 enemies
            // remain.
            if (spawnedAll && level.enemies.countLiving() <= nextWaveWhenLessThan)
            {
				return true;
            }
            return false;
        }
        return false;
    }

    public bool signalTimePassed()
	{
		if (goalType == GOAL_TIME)
		{
			// Uses the scaled FlxG.elapsed, unlike the input reconnect timer.
			timePassed += FlxG.elapsed;
			spawnSpeed = PH.scaleclamp(timePassed, 0, timePassedGoal, startSpawnSpeed, endSpawnSpeed); 
			if (timePassed >= timePassedGoal)
				return true;
			return false;
		}
        else if (goalType == GOAL_ENEMIES_LIVING)
        {
            // The force timer runs only after spawnedAll. From then on the wave ends when
            // forceNextSpawnTime is exceeded or when the living count drops to the threshold,
            // whichever comes first.
            if(spawnedAll)
                timePassed += FlxG.elapsed;
            if (timePassed > forceNextSpawnTime || (spawnedAll && level.enemies.countLiving() <= nextWaveWhenLessThan))
            {
                return true;
            }
				
            return false;
        }
        return false;
	}
}

/// <summary>
/// LOW, MED and HIGH are values for type, which Construct does not set.
/// </summary>
public class Intensity
{
    public static int LOW = 0;
    public static int MED = 1;
    public static int HIGH = 2;
    public int type;

    public float spawnSpeed;
    public int maxLimit;
    public void Construct(float spawnSpeed, int maxLimit)
    {
        this.spawnSpeed = spawnSpeed;
        this.maxLimit = maxLimit;
    }
}
