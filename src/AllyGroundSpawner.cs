/*
 * A 120×120 spawner that, 2 s after reset, spawns single allies near itself while the level is
 * started and not completed. The timer rate depends on the living ally count, and a spawn happens
 * each time the timer passes 1. Subclasses override spawnAllias to change placement and timing,
 * and reuse this class's update and timer fields.
 */
using System.Collections.Generic;

using UnityEngine;

public class AllyGroundSpawner : FlxMover
{
    protected float delayTimer;

    public bool constantSpawn = true;

    public int spawnNumber = 10;

    protected int spawnCounter;

    /// <summary>
    /// Spawn intervals to choose from. This class's own spawnAllias stores the drawn value but
    /// triggers at a fixed 1; AllyEdgeSpawner compares against it.
    /// </summary>
    public ChanceStruct<int> spawnTimes = new ChanceStruct<int>(new List<int> {
      1,
      2,
      3,
      4
    }, true);

    protected float spawnTimer;

    protected float spawnLenght;

    public AllyGroundSpawner()
    {
    }

    public void Construct(float x, float y)
    {
        // The base gets rounded coordinates, while _x and _y keep the exact floats.
        base.Construct(UMath.round(x), UMath.round(y));
        this.makeRect(120f, 120f);
        this._x = x;
        this._y = y;
    }

    public override void reset()
    {
        base.reset();
        this.spawnCounter = 0;
        this.delayTimer = 0f;
    }

    protected virtual void spawnAllias()
    {
        if (!this.level.levelCompleted && this.game.levelStarted)
        {
            int livingAllies = this.game.basicAllias.countLiving();
            // The rate comes from scaleclamp over living allies, with bounds 0..10 and 2..0.2.
            this.spawnTimer += this.scaleclamp((float)livingAllies, 0f, 10f, 2f, 0.2f) * this.timeElapsed;
            if (this.spawnTimer > 1f)
            {
                this.spawnTimer = 0f;

                this.spawnLenght = this.spawnTimes.getRndElement(true, false);

                Ally ally = this.game.basicAllias.recycleFromThis(0);
                if (!ally._constructed)
                {
                    ally.Construct();
                }
                ally.reset();

                // The ally spawns 40 units from the centre; its target is 20 to 40 units further
                // out at the same angle.
                float r = this.width / 3f;
                float x = UMath.random() * 360f;

                ally._x = this._x + lengthdir_x(r, x);
                ally._y = this._y + lengthdir_y(r, x);

                float p = 20 + UMath.random() * 20;
                ally.targetX = ally._x + lengthdir_x(p, x);
                ally.targetY = ally._y + lengthdir_y(p, x);
            }

        }
    }

    public override void update()
    {
        base.update();
        // delayTimer is cleared only by reset, so the spawner stays silent for the first 2 s after
        // each reset.
        this.delayTimer += this.timeElapsed;
        if (this.delayTimer > 2f)
        {
            this.spawnAllias();
        }
    }
}
