/*
 * Runs a tank enemy that alternates between driving and firing laser bursts, with a pooled water
 * trail following it. update steps a state machine: moving until the movement logic is 90% through
 * its move, aiming while the player can be shot, three shots 0.2 s apart, then one waiting frame
 * that restarts movement. The turret is held in both weapon and laserTurret and is reset, drawn,
 * killed and destroyed along with the hull.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LaserTank : Enemy
{

    protected LaserTankTurret laserTurret;

    protected BasicTankWaterTrail waterTrail;

    protected FlxSprite damageOverlayCache;
    /// <summary>
    /// Static, so every tank shares these values; STATE_MOVING keeps the default 0.
    /// </summary>
    protected static int STATE_AIMING = 1;
    protected static int STATE_SHOOTING = 2;
    protected static int STATE_WAITING = 3;
    protected static int STATE_SHOOTING_COMBO = 4;

    protected static int STATE_MOVING;

    protected float aimingLength = 1f;
    protected float aimingTimer;

    private int shootComboCount;

    public LaserTank()
    {
    }

    /// <summary>
    /// Hides the base Construct with new; explosionSize is assigned before base.Construct runs.
    /// </summary>
    public new void Construct()
    {
        this.explosionSize = 6;
        base.Construct();
        this.enemySpawnMarkerTimerMulti = 1f;
        this.loadGraphic(Data.instance.SpriteLaserTank, true, false, 0, 0);
        
        List<int> list = new List<int>();
        list.Add(0);
        list.Add(1);
        this.animation.@add("moving", list, 10, true);
        this.animation.play("moving", false, 0);
        this.loadShadowSprite(Data.instance.SpriteBasicTankShadow);
        // The damage overlay is created only on the first Construct and reused afterwards.
        if ((UnityEngine.Object)this.damageOverlayCache == (UnityEngine.Object)null)
        {
            this.damageOverlayCache = FlxNew.Create<FlxSprite>(false);
            this.damageOverlayCache.Construct(0f, 0f, Data.instance.SpriteDamageTankOrange, false);
        }
        this.damageOverlay = this.damageOverlayCache;
        this.isFlying = false;
        this.damage = BIG_DAMAGE_50;
        this.difficulty = 1.25f;
        this.killPoints = 1.5f;
        this.movementLogic = FlxNew.Create<TankMoveLogic>(false);
        ((TankMoveLogic)((object)this.movementLogic)).Construct();
        this.setStartHealth(15f);
        this.deathName = "TANK";
        this.weapon = FlxNew.Create<LaserTankTurret>(false);
        ((LaserTankTurret)((object)this.weapon)).Construct(this);
        this.weapon.parent = this;
        this.laserTurret = ((LaserTankTurret)((object)this.weapon));
        this.partsScale = 1.15f;
        this.spawnDist = 0.52f;
        // Takes a trail from the game's pool and constructs it only if that instance has not been
        // constructed yet.
        this.waterTrail = this.game.waterTrails.recycleFromThis(0);
        if (!this.waterTrail._constructed)
        {
            this.waterTrail.Construct();
        }
        this.waterTrail.reset();
        // Covers the tank plus a margin, e.g. a 24-wide tank on a 32-wide trail gives 0.24 + 0.75
        // = 0.99.
        this.waterTrail.scaleX = 0.24f + this.width / (float)this.waterTrail.width;
        this.waterTrail.scaleY = 0.24f + this.height / (float)this.waterTrail.height;
        this.game.enemiesDrawGroupGroundUnits.@add(this);
    }

    protected void updateWaterTrail()
    {
        this.waterTrail._x = this._x;
        this.waterTrail._y = this._y;
        this.waterTrail.angle = this.angle;
    }

    public override void kill()
    {
        base.kill();
        this.weapon.kill();
        this.waterTrail.kill();
    }

    public override void reset()
    {
        base.reset();
        // Both cs values are 0, so the tank starts moving; the turret starts aligned with the hull
        // and the trail is revived and snapped to it.
        this.cs = 0;
        this.weapon.reset();
        this.aimingTimer = 0f;
        this.velocity.x = (this.velocity.y = 0f);
        this.weapon.angle = (this.direction = this.angle);
        this.resumeAnimation();
        this.waterTrail.revive();
        this.updateWaterTrail();
        this.waterTrail.resumeAnimation();
        this.waterTrail.animation.play("0", false, 0);
        this.cs = LaserTank.STATE_MOVING;
        this.animation.play("moving", false, 0);
        this.shootComboCount = 0;
    }

    public override void update()
    {
        TankMoveLogic tankMoveLogic = (TankMoveLogic)((object)this.movementLogic);
        if (this.cs == LaserTank.STATE_MOVING)
        {
            // Accelerates at 300 per second to 140, about 0.47 s from a standstill.
            this.speed += 300f * this.timeElapsed;
            if (this.speed > 140f)
            {
                this.speed = 140f;
            }
            if (tankMoveLogic != null)
            {
                tankMoveLogic.moveObject();
            }
            this.weapon.angle = this.rotateTowardAngle(this.weapon.angle, this.angle, 200f);
            // Stops and starts aiming once 90% of the move length has passed.
            if (tankMoveLogic.moveTimer >= tankMoveLogic.moveLength * 0.9f)
            {
                this.cs = LaserTank.STATE_AIMING;
                this.aimingTimer = 0f;
                this.velocity.x = (this.velocity.y = 0f);
                this.pauseAnimation();
                this.waterTrail.pauseAnimation();
            }
        }
        else if (this.cs == LaserTank.STATE_AIMING)
        {
            // Aim time builds at 1.6 per second only while the player can be shot, so with
            // aimingLength 1 it needs 0.625 s of clear line.
            if (this.player.CheckCanIShootAtPlayer(this, 150f))
            {
                this.aimingTimer += 1.6f * this.timeElapsed;
            }
            this.weapon.angle = this.weapon.rotateTowardAngle(this.weapon.angle, this.weapon.angleTowards(this.player._x, this.player._y), 240f);
            if (this.aimingTimer >= this.aimingLength)
            {
                this.shootComboCount = 0;
                this.cs = LaserTank.STATE_SHOOTING;
            }
        }
        else if (this.cs == LaserTank.STATE_SHOOTING)
        {
            // Fires one shot per pass and counts it toward the three-shot burst.
            this.shootComboCount++;
            this.weapon.shootBullets();
            this.cs = LaserTank.STATE_SHOOTING_COMBO;
            this.aimingTimer = 0f;
        }
        else if (this.cs == LaserTank.STATE_SHOOTING_COMBO)
        {
            if (this.shootComboCount < 3)
            {
                this.aimingTimer += this.timeElapsed;
                if (this.aimingTimer > 0.2f)
                {
                    // Subtracting 0.2 keeps the overshoot so long frames do not stretch the
                    // spacing; once the count reaches 3 the tank goes to waiting.
                    this.aimingTimer -= 0.2f;
                    this.cs = LaserTank.STATE_SHOOTING;
                }
            }
            else
            {
                this.cs = LaserTank.STATE_WAITING;
            }
        }
        else if (this.cs == LaserTank.STATE_WAITING)
        {
            // Lasts one frame: resets the move timer and speed, then restarts both animations.
            this.cs = LaserTank.STATE_MOVING;
            tankMoveLogic.moveTimer = 0f;
            this.resumeAnimation();
            this.animation.play("moving", false, 0);
            this.waterTrail.resumeAnimation();
            this.waterTrail.animation.play("0", false, 0);
            this.speed = 0f;
        }
        // The base update runs after the state logic, so it sees the speed and velocity set above.
        base.update();
    }

    protected override void explodeIntoParts()
    {
    }

    public override void draw()
    {
        // The trail is synced first so it matches this frame's position, and the turret is drawn
        // over the hull.
        this.updateWaterTrail();
        base.draw();
        this.weapon.draw();
    }

    public override void destroy()
    {
        // Destroys the turret before the base destroy and drops the reference.
        if ((UnityEngine.Object)this.weapon != (UnityEngine.Object)null)
        {
            this.weapon.destroy();
        }
        this.weapon = null;
        base.destroy();
    }
}
