/*
 * An ally sprite that moves toward a target point or toward the player, takes a dimmed swimmer
 * look while inside a water zone, and leaves play when picked up or killed. Construct loads the
 * graphic and adds the ally to game.allias. reset restores the defaults when a pooled instance is
 * reused. Each update ticks the life and immortality timers, then runs followPlayer to set
 * velocity before the base update. pick awards combo score, shows a "+" text and counts a save;
 * kill adds blood splats and counts a death.
 */
using UnityEngine;

public class Ally : FlxSprite
{
    public bool followsPlayer;

    /// <summary>
    /// Counts down by timeElapsed in update; once it drops below 0.01 the inherited immortal flag
    /// is cleared. Nothing in this class sets immortal itself.
    /// </summary>
    public float immortalTimer;

    public bool isSwimmer;

    public WaterZone waterZone;

    /// <summary>
    /// Seconds since the last reset. followPlayer only tests water zones while this is under 0.2.
    /// </summary>
    private float life;

    protected FlxSprite shadowSprite;

    public float targetX;

    public float targetY;

    /// <summary>
    /// Radius inside which a non-swimmer chases the player instead of its target; reset sets it to
    /// 80.
    /// </summary>
    public float maxDist;

    public bool haveSwimoutTarget;

    public bool followsTarget = true;

    public float speedMulti = 1f;

    public float distToPlayer = 1000f;

    public Ally()
    {
    }

    public void Construct()
    {
        this.Construct(0f, 0f, null, false);
        this.loadGraphic(Data.instance.SpriteAlly, false, false, 0, 0);
        this.game.allias.Add(this);
        this.drawIndex = -1;
    }

    /// <summary>
    /// The shadow sprite is a separate object owned by this ally, and destroy releases it.
    /// </summary>
    protected void loadShadowSprite(UnityEngine.Sprite Graphic)
    {
        this.shadowSprite = FlxNew.Create<FlxSprite>(false);
        this.shadowSprite.Construct(0f, 0f, null, false);
        this.shadowSprite.loadGraphic(Graphic, false, false, 0, 0);
    }

    public override void reset()
    {
        base.reset();

        speedMulti = 1f;
        // A random start angle makes recycled allies face different ways.
        angle = UMath.random() * 360;
        this.distToPlayer = 1000f;

        this.maxDist = 80f;
        this.followsTarget = true;
        this.followsPlayer = false;

        // 16777215 is 0xFFFFFF, the same untinted colour goOutside restores.
        this.color = 16777215;
        this.alpha = 1f;
        this.scaleX = (this.scaleY = 1f);
        this.isSwimmer = false;
        this.immortalTimer = 0f;
        this.speed = 0f;
        this.waterZone = null;
        this.life = 0f;
    }

    public void pick()
    {
        // A dimmed ally (goInside sets alpha to 0.4) cannot be collected. Once the level is
        // completed the ally is just removed, with no reward.
        if (this.alpha < 1f || this.level.levelCompleted)
        {
            if (this.level.levelCompleted)
            {
                this.exists = false;
            }
            return;
        }


        if (this.player.upgrade_ally_combo)
        {
            // Bonus score worth 0.2 × allyScoreMulti through calculateScore, granted only with the
            // ally combo upgrade.
            this.level.addScore(this.level.calculateScore(0.2f * this.level.allyScoreMulti), this._x, this._y, true, false, false);
        }
        // The text effect comes from a pool: it is constructed only the first time and reset on
        // every reuse.
        AllyCollectedText allyCollectedText = this.game.alliesCollectedTextEffects.recycleFromThis(Tags.CREATE_TEXT);
        if (!allyCollectedText._constructed)
        {
            allyCollectedText.Construct();
        }
        allyCollectedText.reset();
        allyCollectedText.size = 32f;
        allyCollectedText.text = "+";
        allyCollectedText._x = this._x;
        allyCollectedText._y = this._y;
        allyCollectedText.velocity.y = 0f;
        allyCollectedText.lifeMulti = 3f;
        allyCollectedText.color = 6750054u;
        allyCollectedText.lowerAlphaWithLowerLife = true;
        SFX.AllyCollected();
        this.level.catsSaved++;
        // Setting exists directly, rather than calling kill, skips the blood effect and the
        // alliasDied count.
        this.exists = false;
    }

    public override void kill()
    {
        // Immortal allies, and allies outside the screen plus a 10-unit margin, ignore kill and
        // stay alive.
        if (this.immortal)
        {
            return;
        }

        if (!simpleOnScreen(false, 10))
            return;

        float dist = 6;

        for (int i = 0; i < 2; i++)
        {
            // i = 0 and i = 1 give angles 0 and 180, so the two splats land 6 units to either side
            // of the centre.
            SoldierBloodSplatEffect.Create(this._x + lengthdir_x(dist, i * 180), this._y + lengthdir_y(dist, i * 180));
        }

        SFX.AllyKilled();
        level.alliasDied++;
        base.kill();
    }

    public void goOutside()
    {
        alpha = 1;
        color = 16777215;
        scaleX = scaleY = 1;
        isSwimmer = false;
    }

    /// <summary>
    /// goInside sets alpha to 0.4 and goOutside sets it to 1. followPlayer and pick test these
    /// values to tell the two states apart.
    /// </summary>
    public void goInside()
    {
        color = 0;
        alpha = 0.4f;
        scaleX = scaleY = 0.8f;
        isSwimmer = true;
    }

    /// <summary>
    /// Each frame this picks one of three behaviours: chase the player at 80 × speedMulti, steer to
    /// the target at 60 × speedMulti, or brake to a stop.
    /// </summary>
    protected void followPlayer()
    {
        if (followsPlayer)
        {
            targetX = player._x;
            targetY = player._y;
        }

        distToPlayer = distanceToPlayer();
        float distToPoint = distanceTo(targetX, targetY);

        // The water test runs only during the first 0.2 s after reset and only if any zone exists.
        // The x test includes the zone edges and the y test excludes them.
        if (WaterZone.waterZonesCounter > 0 && life < 0.2f)
        {
            bool inWater = false;
            for (int i = 0; i < game.waterZones.members.Count; i++)
            {
                WaterZone zone = game.waterZones.members[i];
                if (zone != null)
                {
                    if (_x >= zone.x && _x <= zone.x + zone.width && _y > zone.y && _y < zone.y + zone.height)
                    {
                        inWater = true;
                    }
                }
            }

            // Both alpha guards pass for alpha 0.4 and alpha 1, so the look matching the water
            // test is applied again every frame of that window.
            if (inWater && alpha > 0.1f)
            {
                goInside();
            }
            else if (!inWater && alpha < 1.1f)
            {
                goOutside();
            }
        }

        // After the 0.2 s window, any ally still dimmed below 0.7 alpha returns to the normal
        // look.
        if (life > 0.2f && alpha < 0.7f)
        {
            goOutside();
        }

        if (distToPlayer < maxDist && !isSwimmer)
        {
            if (angle != angleTowardsPlayer())
            {
                angle = rotateTowardAngle(angle, angleTowardsPlayer(), 800);
            }
            setVelocity(speedMulti * 80, angle);
        }
        else
        {
            // A non-swimmer between maxDist and maxDist + 20 from the player falls through to
            // braking. Steering also stops once the ally is within 22 units of its target.
            if (followsTarget && (isSwimmer || distToPlayer > maxDist + 20) && distToPoint > 20 + 2)
            {
                if (angle != angleTowardsPlayer())
                {
                    angle = rotateTowardAngle(angle, angleTowards(targetX, targetY), 600);
                }
                setVelocity(speedMulti * 60, angle);
            }
            else
            {
                if (totalVelocity() > 5)
                {
                    // Braking pushes against the current direction at 300 units per second; below
                    // a speed of 5 the ally stops.
                    motion_add(300 * timeElapsed, getDirection() + 180);
                }
                else
                {
                    setVelocity(0f, 0f);
                    if (isSwimmer)
                    {
                        // Both coordinates get the same value, so a resting swimmer's new target
                        // lies on the x = y diagonal within 40 of FlxG.center.
                        targetX = targetY = FlxG.center + randomRange(40, -40);
                    }
                }
            }
        }
    }

    public override void update()
    {
        // The timers advance before followPlayer, and followPlayer sets the velocity that
        // base.update then applies.
        life += timeElapsed;

        this.immortalTimer -= timeElapsed;

        if (this.immortal && this.immortalTimer < 0.01f)
        {
            this.immortal = false;
        }

        followPlayer();

        base.update();
    }

    public override void draw()
    {
        base.draw();
    }

    public override void destroy()
    {
        if (this.shadowSprite != null)
        {
            this.shadowSprite.destroy();
        }
        this.shadowSprite = null;

        base.destroy();
    }
}
