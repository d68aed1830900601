/*
 * Drives a submarine enemy that surfaces at a random spot in a water zone, patrols along one axis,
 * and fires a laser turret when the player lines up with it. Before surfacing it fades in while
 * immortal. After that, update runs a three-state machine: moving, then charging, then shooting,
 * and back to moving once the turret's laser bullet no longer exists. The hull keeps the angle
 * chosen at spawn and the turret copies it, while travel runs perpendicular to that angle. So the
 * player's distance on the travel axis decides both chasing and firing, and keepInStage sets the
 * final velocity each surfaced frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LaserSubmarineOriginal : EnemyOnWater
{

    /// <summary>
    /// Drawn over the turret only while charging, with its frame picked from how far chargeTimer
    /// has run down.
    /// </summary>
    protected ChargeOverlay chargeOverlay;

    protected LaserSubmarineTurret laserTurret;

    /// <summary>
    /// Counts up while submerged; the fade-in starts once it passes 1.
    /// </summary>
    protected float spawnTimer;
    protected bool onSurface;
    protected FlxSprite damageOverlayCache;
    protected float maxSpeed = 240f;

    /// <summary>
    /// Keeps the default 0, the same value reset writes into cs.
    /// </summary>
    protected int STATE_MOVING;
    protected int STATE_CHARGING = 1;
    protected int STATE_SHOOTING = 2;

    /// <summary>
    /// Direction from the previous followPlayer call; a mismatch restarts changeDirectionTimer.
    /// </summary>
    protected float lastDirection;
    protected float changeDirectionTimer;

    /// <summary>
    /// While positive, keepInStage holds velocity at zero; set to 0.1 when an edge is reached
    /// outside the moving state.
    /// </summary>
    protected float holdPositionTimer;

    /// <summary>
    /// Counts down from 1.5 at 1.3 per second while charging, so a charge lasts about 1.15 s before
    /// the shot.
    /// </summary>
    protected float chargeTimer = 1.5f;

    /// <summary>
    /// Cooldown before a new charge may start: 1.5 after each shot, 0.1 after reset.
    /// </summary>
    protected float shootDelay;

    public LaserSubmarineOriginal()
    {
    }

    /// <summary>
    /// Shared by all instances and reassigned with the result of PH.attachToPart in draw, so it is
    /// only meaningful right after that call.
    /// </summary>
    protected static Point pos = new Point(0f, 0f, 0f, 0);
    protected static Point laserSubmarineOffset = new Point(12f, 16f, 0f, 0);

    /// <summary>
    /// Declared with new, so it hides the base Construct and runs only when called through this
    /// type or a derived one; base setup runs before iniSetup.
    /// </summary>
    public new void Construct()
    {
        base.Construct();
        this.iniSetup();
    }

    /// <summary>
    /// Virtual so subclasses can replace sprites and stats; health scales with
    /// laserSubmarineHealthMulti, e.g. 1.5 gives 15. The turret gets the same reset and onDequip
    /// pair that reset applies later.
    /// </summary>
    protected virtual void iniSetup()
    {
        this.loadGraphic(Data.instance.SpriteLaserSubmarine, false, false, 0, 0);
        this.loadShadowSprite(Data.instance.SpriteSubmarineShadow);
        this.damageOverlay = FlxNew.Create<FlxSprite>(false);
        this.damageOverlay.Construct(0f, 0f, Data.instance.SpriteSubmarineDamage, false);
        this.setStartHealth(10f * this.level.laserSubmarineHealthMulti);
        this.killPoints = 2f;
        this.difficulty = 1f;
        this.deathName = "SUBMARINE";
        this.partsScale = 1.2f;
        this.damage = SMALL_DAMAGE_30;
        this.isFlying = false;
        this.laserTurret = FlxNew.Create<LaserSubmarineTurret>(false);
        this.laserTurret.reset();
        this.laserTurret.onDequip();
        this.chargeOverlay = FlxNew.Create<ChargeOverlay>(false);
        this.chargeOverlay.Construct(0f, 0f, null, false);
    }

    /// <summary>
    /// Empty and without a base call, so the base part explosion never runs for this enemy.
    /// </summary>
    protected override void explodeIntoParts()
    {
    }

    public override void update()
    {
        base.update();
        if (this.onSurface)
        {
            this.shootDelay -= this.timeElapsed;
            if (this.alpha < 1f)
            {
                this.alpha += this.timeElapsed;
            }
            if (this.cs == this.STATE_MOVING)
            {
                this.move();
                // Alignment checks wait until the hull is fully opaque; the tolerance absorbs
                // float drift from the fade.
                if (equal(this.alpha, 1f, 0.0001f))
                {
                    this.checkIsPlayerInLine();
                }
            }
            else if (this.cs == this.STATE_CHARGING)
            {
                this.followPlayer();
                this.chargeTimer -= 1.3f * this.timeElapsed;
                if (this.chargeTimer < 0f)
                {
                    // On expiry the turret fires once, the sub stops and a 1.5 s cooldown begins.
                    this.cs = this.STATE_SHOOTING;
                    this.shootDelay = 1.5f;
                    this.laserTurret.shootBullets();
                    this.setVelocity(0f, this.direction);
                }
            }
            else if (this.cs == this.STATE_SHOOTING)
            {
                this.setVelocity(0f, this.direction);
                // Shooting lasts exactly as long as the turret's laser bullet exists.
                if (!this.laserTurret.laserBullet.exists)
                {
                    this.cs = this.STATE_MOVING;
                }
            }
            // Runs after the state logic, so its velocity choice is the one that stands for this
            // frame.
            this.keepInStage(0f, 0f, 0f, 0f);
        }
        else
        {
            // Still submerged: only the surfacing fade runs, with no state machine or edge
            // handling.
            this.goToSurface();
        }
    }

    /// <summary>
    /// Returns the sub to its submerged start: invisible, immortal, motionless, in the moving state
    /// with fresh timers; goToSurface later replaces speed 140 with 100.
    /// </summary>
    public override void reset()
    {
        base.reset();
        this.alpha = 0f;
        this.immortal = true;
        this.velocity.x = 0f;
        this.velocity.y = 0f;
        this.onSurface = false;
        this.spawnTimer = 0f;
        this.speed = 140f;
        this.cs = 0;
        this.holdPositionTimer = 0f;
        this.shootDelay = 0.1f;
        this.chargeTimer = 1.5f;
        this.changeDirectionTimer = 0f;
        this.laserTurret.reset();
        this.laserTurret.onDequip();
    }

    public override void kill()
    {
        base.kill();
        this.laserTurret.onDequip();
    }

    /// <summary>
    /// spawnTimer grows at 60 per second, so fading starts about 1/60 s after reset; alpha then
    /// rises at 2 per second and reaches 1 in about half a second, when the sub becomes vulnerable
    /// and starts moving at speed 100.
    /// </summary>
    protected void goToSurface()
    {
        this.spawnTimer += 60.000004f * this.timeElapsed;
        if (this.spawnTimer > 1f)
        {
            this.alpha += 2f * this.timeElapsed;
        }
        if (this.alpha >= 1f)
        {
            this.immortal = false;
            this.onSurface = true;
            this.speed = 100f;
            // Picks one of the two directions perpendicular to the hull at random: angle 90 gives
            // 180 or 0.
            this.direction = PH.normalizeAngle(this.angle + 90f - 180 * (float)(UMath.round(UMath.random())));
            
            // Folds 360 to 0 (angle 270 plus 90) so the exact comparisons in keepInStage still
            // match.
            if (this.direction == 360f)
            {
                this.direction = 0f;
            }
            this.lastDirection = this.direction;
            this.setVelocity(this.speed, this.direction);
        }
    }

    /// <summary>
    /// Accelerates at 200 per second up to maxSpeed; from 100 it reaches a cap of 240 in 0.7 s.
    /// </summary>
    protected void move()
    {
        this.speed += 200f * this.timeElapsed;
        if (this.speed > this.maxSpeed)
        {
            this.speed = this.maxSpeed;
        }
    }

    /// <summary>
    /// While charging, slows at 200 per second to a speed derived from maxSpeed, and steers along
    /// the travel axis toward the player, leaving direction unchanged inside an 8-unit dead zone.
    /// </summary>
    protected void followPlayer()
    {
        float chargingSpeed = 1.5f * scaleclamp(this.maxSpeed, 100f, 200f, 40f, 80f);
        
        if (this.speed > chargingSpeed)
        {
            this.speed -= 200f * this.timeElapsed;
            
            if (this.speed < chargingSpeed)
            {
                this.speed = chargingSpeed;
            }
        }
        // The heading can change at most once per 0.5 s, since any change resets this timer below.
        if (this.changeDirectionTimer > 0.5f)
        {
            if (this.angle == 0f || this.angle == 180f)
            {
                if (UMath.abs(this._y - this.game.player._y) > 8f)
                {
                    if (this._y > this.player._y)
                    {
                        this.direction = 270f;
                    }
                    else
                    {
                        this.direction = 90f;
                    }
                }
            }
            else if (UMath.abs(this._x - this.game.player._x) > 8f)
            {
                if (this._x > this.player._x)
                {
                    this.direction = 180f;
                }
                else
                {
                    this.direction = 0f;
                }
            }
        }
        this.changeDirectionTimer += this.timeElapsed;
        if (this.lastDirection != this.direction)
        {
            this.changeDirectionTimer = 0f;
        }
        this.lastDirection = this.direction;
    }

    /// <summary>
    /// Ignores its bound parameters and uses waterZone, measuring with half the sprite height on
    /// both axes. At an edge it reverses when moving, or holds still for 0.1 s when charging or
    /// shooting, refreshed every frame the edge is still touched.
    /// </summary>
    public override void keepInStage(float leftX = 0, float rightX = 0, float upY = 0, float downY = 0)
    {
        if (this.direction == 0f)
        {
            if (this._x + this.height / 2f >= this.waterZone.x + this.waterZone.width)
            {
                if (this.cs == this.STATE_MOVING)
                {
                    this.direction = 180f;
                    this.changeDirectionTimer = 0f;
                }
                else
                {
                    this.holdPositionTimer = 0.1f;
                }
            }
        }
        else if (this.direction == 180f)
        {
            if (this._x - this.height / 2f <= this.waterZone.x)
            {
                if (this.cs == this.STATE_MOVING)
                {
                    this.direction = 0f;
                    this.changeDirectionTimer = 0f;
                }
                else
                {
                    this.holdPositionTimer = 0.1f;
                }
            }
        }
        else if (this.direction == 90f)
        {
            if (this._y + this.height / 2f >= this.waterZone.y + this.waterZone.height)
            {
                if (this.cs == this.STATE_MOVING)
                {
                    this.direction = 270f;
                    this.changeDirectionTimer = 0f;
                }
                else
                {
                    this.holdPositionTimer = 0.1f;
                }
            }
        }
        else if (this.direction == 270f && this._y - this.height / 2f <= this.waterZone.y)
        {
            if (this.cs == this.STATE_MOVING)
            {
                this.direction = 90f;
                this.changeDirectionTimer = 0f;
            }
            else
            {
                this.holdPositionTimer = 0.1f;
            }
        }
        // A hold of 0.1 therefore expires 0.1 s after the edge is left.
        this.holdPositionTimer -= this.timeElapsed;
        
        if (this.holdPositionTimer <= 0f)
        {
            this.setVelocity(this.speed, this.direction);
        }
        else
        {
            this.setVelocity(0f, this.direction);
        }
        
        // Stops the sub within 8 units of the player on its travel axis, overriding the velocity
        // set just above.
        if (this.angle == 0f || this.angle == 180f)
        {
            if (UMath.abs(this._y - this.game.player._y) < 8f)
            {
                this.setVelocity(0f, this.direction);
            }
        }
        else if (UMath.abs(this._x - this.game.player._x) < 8f)
        {
            this.setVelocity(0f, this.direction);
        }
    }

    /// <summary>
    /// Starts a charge once the cooldown is spent and the player is within 100 units on the travel
    /// axis, e.g. hull angle 0, sub at y 300, player at y 250 gives 50 &lt; 100.
    /// </summary>
    protected virtual void checkIsPlayerInLine()
    {
        if (this.shootDelay > 0f)
        {
            this.shootDelay -= this.timeElapsed;
        }
        else if (this.angle == 0f || this.angle == 180f)
        {
            if (UMath.abs(this._y - this.player._y) < 100f)
            {
                this.startCharging();
            }
        }
        else if ((this.angle == 90f || this.angle == 270f) && (UMath.abs(this._x - this.player._x) < 100f))
        {
            this.startCharging();
        }
    }

    protected void startCharging()
    {
        this.cs = this.STATE_CHARGING;
        this.chargeTimer = 1.5f;
    }

    /// <summary>
    /// Chooses the hull angle by the zone's longer side and which half of the view the zone lies
    /// in: a wide zone below the vertical centre gives 270, above gives 90, and an exact tie is
    /// random; a square zone takes any of the four angles.
    /// </summary>
    protected override void setSpawnPosition()
    {
        base.setSpawnPosition();
        if (this.waterZone.width > this.waterZone.height)
        {
            if (this.waterZone._y > FlxG.camera.scrollY + this.gameSize.y / 2f)
            {
                this.angle = 270f;
            }
            else if (this.waterZone._y < FlxG.camera.scrollY + this.gameSize.y / 2f)
            {
                this.angle = 90f;
            }
            else
            {
                this.angle = 90 + UMath.round(UMath.random()) * 180;
            }
        }
        else if (this.waterZone.height > this.waterZone.width)
        {
            if (this.waterZone._x > FlxG.camera.scrollX + this.gameSize.x / 2f)
            {
                this.angle = 180f;
            }
            else if (this.waterZone._x < FlxG.camera.scrollX + this.gameSize.x / 2f)
            {
                this.angle = 0f;
            }
            else
            {
                this.angle = 0 + UMath.round(UMath.random()) * 180;
            }
        }
        else
        {
            List<int> angles = new List<int>();
            angles.Add(0);
            angles.Add(90);
            angles.Add(180);
            angles.Add(270);
            this.angle = PH.choose<int>(angles);
        }
        // Random spot keeping the sprite inside the zone, using height as its size on both axes;
        // if it is larger than the zone on an axis it is pinned to the zone's start.
        this.x = this.waterZone.x + UMath.random() * (this.waterZone.width - this.height);
        this.y = this.waterZone.y + UMath.random() * (this.waterZone.height - this.height);
        if (this.height > this.waterZone.height)
        {
            this._y = this.waterZone._y;
        }
        if (this.height > this.waterZone.width)
        {
            this._x = this.waterZone._x;
        }
        // maxSpeed follows the zone's longer side, passed to PH.scaleclamp with input range
        // 100–400 and output range 50–260.
        this.maxSpeed = PH.scaleclamp(UMath.max(this.waterZone.width, this.waterZone.height), 100f, 400f, 50f, 260f);
        this.laserTurret.angle = this.angle;
    }

    /// <summary>
    /// The marker tracks the sub only until it surfaces.
    /// </summary>
    protected override void drawSpawnMarker()
    {
        if (!this.onSurface)
        {
            this.spawnPoint._x = this._x;
            this.spawnPoint._y = this._y;
            this.spawnPoint.draw();
        }
    }

    /// <summary>
    /// Owned children are destroyed and cleared before the base destroy; the casts use Unity's
    /// object null comparison.
    /// </summary>
    public override void destroy()
    {
        if ((UnityEngine.Object)this.chargeOverlay != (UnityEngine.Object)null)
        {
            this.chargeOverlay.destroy();
        }
        this.chargeOverlay = null;
        if ((UnityEngine.Object)this.laserTurret != (UnityEngine.Object)null)
        {
            this.laserTurret.destroy();
        }
        this.laserTurret = null;
        base.destroy();
    }

    /// <summary>
    /// The turret is placed from the hull each draw and takes its alpha, so it fades in together
    /// with the hull.
    /// </summary>
    public override void draw()
    {
        base.draw();
        LaserSubmarineOriginal.pos = PH.attachToPart(this.laserTurret, this, LaserSubmarineOriginal.laserSubmarineOffset, this.angle, LaserSubmarineOriginal.pos);
        this.laserTurret.x = LaserSubmarineOriginal.pos.x;
        this.laserTurret.y = LaserSubmarineOriginal.pos.y;
        this.laserTurret.alpha = this.alpha;
        this.laserTurret.draw();
        if (this.cs == this.STATE_CHARGING)
        {
            this.chargeOverlay.angle = this.laserTurret.angle;
            this.chargeOverlay._x = this.laserTurret._x;
            this.chargeOverlay._y = this.laserTurret._y;
            // Frame names are whole numbers from ten times the value scaleclamp returns, e.g. 0.43
            // plays frame "4".
            this.chargeOverlay.animation.play(Convert.ToString(UMath.round(scaleclamp(this.chargeTimer, 0f, 1.5f, 1f, 0f) * 10f)), false, 0);
            this.chargeOverlay.draw();
        }
    }

    /// <summary>
    /// Ignores the given speed and zeroes velocity, because movement begins only in goToSurface.
    /// </summary>
    protected override void setStartMovement(float speed)
    {
            this.velocity.x = (this.velocity.y = 0f);
    }
}
