/*
 * Spawns groups of allies either just outside one screen edge or inside a random water zone.
 * spawnAllias advances a timer; the rate depends on living allies when
 * reduceSpawnSpeedWithMoreAlliasOnScreen is set. When the timer passes spawnLenght, which is drawn
 * from the inherited spawnTimes, it recycles a group of allies around the spawner. Each ally gets
 * a target near (290, 290), or an on-screen point along the line toward it, and then the next
 * spawn position is chosen. The inherited update calls spawnAllias only after a 2 s delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllyEdgeSpawner : AllyGroundSpawner
{
    /// <summary>
    /// Index 3 forces a left or right edge with y in 230..418. Index 6 forces a top or bottom edge
    /// with x in 230..418.
    /// </summary>
    public int index;

    /// <summary>
    /// reset chooses a position and then clears this flag. spawnAllias therefore chooses the first
    /// group's position again, using fields set after reset.
    /// </summary>
    public bool inited;

    public bool spawnSwimmers;

    public bool spawnInWaterZones;

    public WaterZone zone;

    protected int side;

    /// <summary>
    /// How far beyond the screen edge allies appear: 20 units.
    /// </summary>
    protected float spawnDist = 20;

    /// <summary>
    /// Each side from 0 to 3 is listed twice, so all four sides have equal weight.
    /// </summary>
    protected static ChanceStruct<int> spawnSides;

    public int spawnNumberAdd;

    public bool randomSpawnSpeed;

    /// <summary>
    /// Base group sizes; 5 appears twice, so it is the most likely. spawnNumberAdd is added to the
    /// drawn size.
    /// </summary>
    protected static ChanceStruct<int> spawnNumbers;

    public float speedMulti = 1;

    public bool isMiddleTarget = true;

    public float spawnSpeedMulti = 1;

    public bool reduceSpawnSpeedWithMoreAlliasOnScreen = true;

    public AllyEdgeSpawner()
    {

    }

    static AllyEdgeSpawner()
    {
        List<int> sides = new List<int>();
        sides.Add(0);
        sides.Add(1);
        sides.Add(2);
        sides.Add(3);
        sides.Add(0);
        sides.Add(1);
        sides.Add(2);
        sides.Add(3);
        AllyEdgeSpawner.spawnSides = new ChanceStruct<int>(sides, true);
        List<int> groupSizes = new List<int>();
        groupSizes.Add(3);
        groupSizes.Add(4);
        groupSizes.Add(5);
        groupSizes.Add(5);
        groupSizes.Add(6);
        groupSizes.Add(7);
        AllyEdgeSpawner.spawnNumbers = new ChanceStruct<int>(groupSizes, true);
    }

    public AllyEdgeSpawner Construct()
    {
        // The spawner starts at (-1000, -1000) until setSpawnPosition places it.
        base.Construct(-1000f, -1000f);
        return this;
    }

    public override void reset()
    {
        base.reset();

        setSpawnPosition();

        spawnSwimmers = false;
        spawnSpeedMulti = 1;
        speedMulti = 1;

        inited = false;
    }

    protected void setSpawnPosition()
    {
        inited = true;

        if (spawnInWaterZones)
        {
            // The position is offset from the zone's top-left corner; for a zone 400 wide, x uses
            // randomRange(50, 300).
            var zoneIndex = WaterZone.zonesIndexes.getRndElement(true, false);

            zone = game.waterZones.members[zoneIndex];

            this._x = zone.x + randomRange(50, zone.width - 100);
            this._y = zone.y + randomRange(50, zone.height - 100);
        }
        else
        {
            // Edge lines: left at -20, right at gameSize.x + 20, top at -20, bottom at gameSize.y
            // + 20.
            int leftX = -(int)this.spawnDist;
            int rightX = (int)(this.gameSize.x + this.spawnDist);
            int topY = -(int)this.spawnDist;
            int bottomY = (int)(this.spawnDist + this.gameSize.y);
            // By default, side 0 is the left edge, 1 the right, 2 the top and 3 the bottom.
            this.side = AllyEdgeSpawner.spawnSides.getRndElement(true, false);
            if (this.index == 3)
            {

                // For index 3, sides 0 and 2 map to the left edge and sides 1 and 3 to the right.
                if (this.side == 0 || this.side == 2)
                {
                    this._x = leftX;
                    this._y = 230f + 188f * UMath.random();
                }
                else
                {
                    this._x = rightX;
                    this._y = 230f + 188f * UMath.random();
                }
            }
            else if (this.index == 6)
            {
                if (this.side == 0 || this.side == 2)
                {
                    this._x = 230f + 188f * UMath.random();
                    this._y = (float)topY;
                }
                else
                {
                    this._x = 230f + 188f * UMath.random();
                    this._y = (float)bottomY;
                }
            }
            else if (this.side == 0)
            {
                this._x = (float)leftX;
                this._y = this.gameSize.y * UMath.random();
            }
            else if (this.side == 1)
            {
                this._x = (float)rightX;
                this._y = this.gameSize.y * UMath.random();
            }
            else if (this.side == 2)
            {
                this._x = this.gameSize.x * UMath.random();
                this._y = (float)topY;
            }
            else if (this.side == 3)
            {
                this._x = this.gameSize.x * UMath.random();
                this._y = (float)bottomY;
            }
        }
    }

    protected override void spawnAllias()
    {
        // Spawning needs a started, uncompleted level with spawning enabled.
        if (!this.level.levelCompleted && this.game.levelStarted && level.isSpawningEnabled)
        {
            int livingAllies = this.game.basicAllias.countLiving();

            if (reduceSpawnSpeedWithMoreAlliasOnScreen)
            {
                // The rate comes from scaleclamp over the living ally count, with bounds 0..10 and
                // 2..0.2, multiplied by spawnSpeedMulti.
                this.spawnTimer += spawnSpeedMulti * this.scaleclamp((float)livingAllies, 0f, 10f, 2f, 0.2f) * this.timeElapsed;
            }
            else
            {
                this.spawnTimer += spawnSpeedMulti * this.timeElapsed;
            }


            if (this.spawnTimer > this.spawnLenght)
            {
                this.spawnTimer = 0f;
                // The next interval comes from spawnTimes, which is 1 to 4 seconds by default.
                this.spawnLenght = this.spawnTimes.getRndElement(true, false);
                while (!inited)
                {
                    setSpawnPosition();
                }
                // Example: a drawn size of 5 plus a spawnNumberAdd of 2 spawns 7 allies.
                for (int groupSize = AllyEdgeSpawner.spawnNumbers.getRndElement(true, false) + this.spawnNumberAdd, i = 0; i < groupSize; i++)
                {
                    Ally ally = this.game.basicAllias.recycleFromThis(0);
                    if (!ally._constructed)
                    {
                        ally.Construct();
                    }
                    ally.reset();
                    // Swimmers start dimmed and remember the zone they were spawned in.
                    if (spawnSwimmers)
                    {
                        ally.isSwimmer = true;
                        ally.goInside();
                        ally.waterZone = zone;
                    }

                    // width is 120 from makeRect, so each ally sits on a 40-unit circle around the
                    // spawner at a random angle x.
                    float r = this.width / 3f;
                    float x = UMath.random() * 360f;

                    ally._x = this._x + lengthdir_x(r, x);
                    ally._y = this._y + lengthdir_y(r, x);
                    ally.speedMulti = speedMulti;

                    float p = 20 + UMath.random() * 20;

                    if (isMiddleTarget)
                    {
                        // The target lies 20 to 40 units from (290, 290), in the same direction as
                        // the ally's offset from the spawner.
                        ally.targetX = 290f + lengthdir_x(p, x);
                        ally.targetY = 290f + lengthdir_y(p, x);
                    }
                    else
                    {
                        // The target moves along the line from the ally toward (290, 290). It
                        // starts 100 to 140 units out and grows by 40 per try until
                        // isPointOnScreen accepts it with a 60 margin, for example 120 → 160 →
                        // 200.
                        p = 100 + UMath.random() * 40; 
                        ally.targetX = -100;
                        ally.targetY = -100;
                        while (!isPointOnScreen(Point.recycle(ally.targetX, ally.targetY, 0f, 0), null, 60, false))
                        {
                            ally.targetX = ally._x + lengthdir_x(p, ally.angleTowards(290f, 290f));
                            ally.targetY = ally._y + lengthdir_y(p, ally.angleTowards(290f, 290f));

                            p += 40;
                        }
                    }
                }
                // Chooses the next group's position now, so the spawner moves after every group.
                this.setSpawnPosition();
            }
        }
    }

}
