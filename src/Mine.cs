/*
 * Implements a mine that drifts, charges up and detonates through a pooled NukeExplosion. Each
 * update pushes overlapping mines apart, may home toward the nearest on-screen enemy depending on
 * weapon level, bounces off or sticks to an enemy on contact, applies drag, and advances the
 * charging animation, whose last frame triggers explode. explode pauses the animation and calls
 * kill, and kill is where the blast is spawned, so every path that ends a mine produces the
 * explosion. Super mines can attach to an enemy and follow it at a fixed offset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;



public class Mine : PlayerBullet
{
    protected int spawnIndex;

    protected float life;

    protected bool bounced;

    protected float inactiveTimer;

    protected float bounceTimer;

    public bool _checked;

    protected Enemy stickTarget;

    protected Point stickOffset;

    protected float takeNewPositionTimer;

    protected List<List<float>> oldPositions;

    protected static Point off = new Point(0f, 0f, 0f, 0);

    public Mine()
    {
    }

    public void Construct()
    {
        base.Construct();
        this.loadGraphic(Data.instance.SpriteEnemyMine, true, false, 26, 26);
        this.animation.add("normal", new List<int>()
        {
            0
        }, 30, true);
        // killOnOvercharge calls explode when the callback reports frameIndex 9, the tenth entry
        // of this list. update treats frameIndex 6 and up as armed for contact detonation.
        this.animation.add("charging", new List<int>()
        {
            0,
            0,
            1,
            1,
            5,
            5,
            6,
            7,
            8,
            9
        }, 7, false);
        this.animation.callback = new Action<string, int, int>(this.killOnOvercharge);
        // Damage and speed are zero: the mine harms enemies only through the explosion spawned in
        // kill, and it moves only by impulses added in update.
        this.damage = 0f;
        this.speed = 0f;
        this.maskScale = 1f;
        this.mask = new Polygon(this, null, this.maskScale, true, 0f);
        this.tag = Weapon.MINES;
        FlxBasic._pBullets.add(this);
    }

    protected void killOnOvercharge(string name, int frameNumber, int frameIndex)
    {
        // The exists check keeps a mine that is already killed from exploding again if the frame
        // is reported once more.
        if (frameIndex == 9 && this.exists)
        {
            this.explode();
        }
    }

    protected void explode()
    {
        this.animation.pause();
        this.kill();
    }

    protected void createExplosionEffect()
    {
    }

    protected void createExplosionSound()
    {
        SoundManager.playSound(SFX.explosionSounds[0], 4f, 0f, false, false, false, false);
    }

    public override void reset()
    {
        base.reset();
        this.life = 0f;
        this.inactiveTimer = 0f;
        this.bounced = false;
        this.velocity.x = (this.velocity.y = 0f);
        this.animation.play("normal", false, 0);
        this.stickTarget = null;
        this.scaleX = (this.scaleY = 1f);
        this.spawnIndex = 0;
    }

    public override void kill()
    {
        NukeExplosion nukeExplosion = this.game.nukeExplosions.recycleFromThis(0);
        if (!nukeExplosion._constructed)
        {
            nukeExplosion.Construct();
        }
        nukeExplosion.reset();
        nukeExplosion._x = this._x;
        nukeExplosion._y = this._y;
        nukeExplosion.spawnExplosionEffects = false;
        nukeExplosion.damagesPlayer = false;
        // The blast factor is 0.7, plus a level term from scaleclamp over levels 0..2, plus 0.4
        // for spread mines. With no level term a non-spread mine gets 0.7, which is passed on as
        // 0.56 and 3.5.
        float radiusFactor = 0.7f + this.scaleclamp(this.weapon.weaponLevel, 0f, 2f, 0f, 0.3f);
        if (this.isSpread)
        {
            radiusFactor += 0.4f;
        }
        nukeExplosion.setExplosionSizeAndSpeed(0.8f * radiusFactor, 5f * radiusFactor, 2f);
        nukeExplosion.enemyDamage = 100f;
        FlxG.camera.shake(0.01f, 0.15f, null, true, 0);
        base.kill();
    }

    public override void update()
    {
        // Both values are sampled before anything changes this frame. The mine is armed once the
        // charging animation reaches frame index 6, unless it is stuck to an enemy. startSpeed is
        // compared later to tell whether homing or contact changed the speed.
        bool detonatesOnContact = this.animation.frameIndex >= 6 && this.stickTarget == null;
        float startSpeed = this.totalVelocity();
        // Mine-to-mine separation: when two mines are closer than half the width, each gets an
        // impulse away from the other equal to the other's speed. That speed is floored at 50, so
        // slow or resting mines still separate.
        if (!this._checked && this.bounceTimer <= 0f)
        {
            for (int i = 0; i < this.game.mineBullets.members.Count; i++)
            {
                Mine mine = this.game.mineBullets.members[i];
                if (mine != null && mine.exists && mine != this && this.distanceTo(mine._x, mine._y) < this.width * 0.5f)
                {
                    float ownSpeed = this.totalVelocity();
                    float otherSpeed = mine.totalVelocity();
                    if (ownSpeed < 50f)
                    {
                        ownSpeed = 50f;
                    }
                    if (otherSpeed < 50f)
                    {
                        otherSpeed = 50f;
                    }
                    this.motion_add(otherSpeed, this.angleTowards(mine._x, mine._y) + 180f);
                    mine.motion_add(ownSpeed, this.angleTowards(mine._x, mine._y));
                    // Marking the other mine makes it skip its own check on its next update, so a
                    // pair is pushed once rather than twice. This mine's own flag is cleared right
                    // after the loop.
                    this._checked = true;
                    mine._checked = true;
                    this.bounceTimer = 0.25f;
                }
            }
        }
        this._checked = false;
        this.bounceTimer -= this.timeElapsed;
        // 1E+09 stands for "no enemy found yet" while searching for the nearest existing, spawned,
        // on-screen enemy.
        float nearestDistance = 1E+09f;
        Enemy enemy = null;
        for (int j = 0; j < this.game.enemies.members.Count; j++)
        {
            Enemy candidate = this.game.enemies.members[j];
            if (candidate != null && candidate.exists && candidate.isOnScreen && candidate.spawned)
            {
                float distance = this.distanceTo(candidate._x, candidate._y);
                if (distance < nearestDistance)
                {
                    enemy = null;
                    nearestDistance = distance;
                    enemy = candidate;
                }
            }
        }
        bool flag2 = false;
        if (enemy != null)
        {
            // The homing radius is 160 at level 1, 1000 at level 2 and 0 otherwise. Other levels
            // never home, since no distance is below 0.
            float homingRadius = 0f;
            if (this.weapon.weaponLevel == 1)
            {
                homingRadius = 160f;
            }
            if (this.weapon.weaponLevel == 2)
            {
                homingRadius = 1000f;
            }
            if (nearestDistance < homingRadius)
            {
                float speedBeforeHoming = this.totalVelocity();
                if (this.weapon.weaponLevel == 0)
                {
                    this.motion_add(200f * this.timeElapsed, this.angleTowards(enemy._x, enemy._y));
                }
                else if (this.weapon.weaponLevel > 0)
                {
                    this.motion_add(800f * this.timeElapsed, this.angleTowards(enemy._x, enemy._y));
                }
                // Homing may only turn a fast mine, not speed it up. If the mine was already above
                // 100 and the pull increased its speed, the speed is set back to the earlier value
                // along the new direction.
                if (speedBeforeHoming > 100f && this.totalVelocity() > speedBeforeHoming)
                {
                    this.setVelocity(speedBeforeHoming, this.getDirection());
                }
            }
            // Contact with the nearest enemy is limited to once per 0.2 s by bounceTimer. An
            // armed, unstuck mine explodes; otherwise a super mine records its offset and sticks.
            // In every case the mine is pushed away from the enemy at 50 or the enemy's speed,
            // whichever is larger.
            if (this.bounceTimer <= 0f && this.SATOverlap(enemy))
            {
                this.bounceTimer = 0.2f;
                if (detonatesOnContact)
                {
                    this.explode();
                }
                else if (this.isSuper)
                {
                    this.stickTarget = null;
                    this.stickTarget = enemy;
                    this.stickOffset = new Point(this._x - enemy._x, this._y - enemy._y, 0f, 0);
                }
                this.setVelocity(UMath.max(50f, enemy.totalVelocity()), this.angleTowards(enemy._x, enemy._y) + 180f);
            }
        }
        // Drag applies when nothing changed the speed this frame or when speed exceeds 100. It
        // removes max(200, 2 × speed) × dt along the reverse heading; for example, at speed 150
        // and dt 0.016 it removes 300 × 0.016 = 4.8.
        if (!flag2 && (UMath.floatsEqual(this.totalVelocity(), startSpeed, 0.001f) || this.totalVelocity() > 100f))
        {
            this.motion_add(UMath.max(200f, 2f * this.totalVelocity()) * this.timeElapsed, this.getDirection() + 180f);
        }
        // Level 2 mines reflect off a 0..580 box. A velocity component is flipped only while it
        // points outward, so a mine already outside is not flipped back and forth.
        if (this.weapon.weaponLevel == 2)
        {
            if (this._x < 0f && this.velocity.x < 0f)
            {
                this.velocity.x *= -1f;
            }
            if (this._x > 580f && this.velocity.x > 0f)
            {
                this.velocity.x *= -1f;
            }
            if (this._y < 0f && this.velocity.y < 0f)
            {
                this.velocity.y *= -1f;
            }
            if (this._y > 580f && this.velocity.y > 0f)
            {
                this.velocity.y *= -1f;
            }
        }
        // A stuck super mine has zero velocity and is placed each frame at the target's position
        // plus the stored offset. Once the target no longer exists, the mine takes the target's
        // last velocity and is released.
        if (this.isSuper && this.stickTarget != null)
        {
            if (this.stickTarget.exists)
            {
                this.setVelocity(0f, this.getDirection());
                this._x = this.stickTarget._x + this.stickOffset.x;
                this._y = this.stickTarget._y + this.stickOffset.y;
            }
            else
            {
                this.setVelocity(this.stickTarget.totalVelocity(), this.stickTarget.getDirection());
                this.stickTarget = null;
            }
        }
        this.angularVelocity = this.totalVelocity();
        this.limitVelocity(320f);
        this.life += 1f * this.timeElapsed;
        // life is positive from the first update on, so charging starts on a mine's first frame.
        // Playing it only while "normal" is active keeps the animation from restarting.
        if (this.life > 0f && this.animation.name == "normal")
        {
            this.animation.play("charging", true, 0);
        }
        this.health = 1E+06f;
        base.update();
        this.health = 1E+06f;
    }

    protected void drawBlurTrail([Optional, DefaultParameterValue(1)] int precision, [Optional, DefaultParameterValue(0.6f)] float startAlpha, [Optional, DefaultParameterValue(0f)] float reduceScaleX, [Optional, DefaultParameterValue(0f)] float reduceScaleY, [Optional, DefaultParameterValue(0.1f)] float reduceAlpha, [Optional, DefaultParameterValue(BlendModes.BlendMode.Normal)] BlendModes.BlendMode blur)
    {
        // A position is sampled every 0.016 × precision seconds. Each sample drops the oldest
        // entry and inserts the newest at the front, so the history keeps its length.
        this.takeNewPositionTimer -= this.timeElapsed;
        if (this.takeNewPositionTimer < 0f)
        {
            this.takeNewPositionTimer += 0.016f * (float)precision;
            this.oldPositions.pop<List<float>>();
            this.oldPositions.unshift(new List<float>
            {
                this._x,
                this._y,
                this.angle
            });
        }
        float scaleX = this.scaleX;
        float scaleY = this.scaleY;
        float alpha = this.alpha;
        float angle = this.angle;
        float x = this.x;
        float y = this.y;
        for (int i = 0; i < this.oldPositions.Count; i++)
        {
            List<float> list = this.oldPositions[i];
            if (list.Count == 3)
            {
                this._x = list[0];
                this._y = list[1];
                this.angle = list[2];
                // Each older copy is fainter. With startAlpha 0.6 and reduceAlpha 0.1, copies get
                // 0.5, 0.4 and so on; the sixth reaches about 0 and ends the loop, so at most five
                // copies are drawn.
                this.alpha = startAlpha - (float)(i + 1) * reduceAlpha;
                // Scale shrinks cumulatively from copy to copy, and the loop stops once scale is
                // near zero.
                this.scaleX -= reduceScaleX * this.scaleX;
                this.scaleY -= reduceScaleY * this.scaleX;
                if (this.scaleX < 0f)
                {
                    this.scaleX = 0f;
                }
                if (this.scaleY < 0f)
                {
                    this.scaleY = 0f;
                }
                if (UMath.floatsEqual(this.scaleX, 0f, 0.001f) || UMath.floatsEqual(this.scaleY, 0f, 0.001f) || UMath.floatsEqual(this.alpha, 0f, 0.001f))
                {
                    break;
                }
                base.draw();
            }
        }
        // The mine's own transform is restored after the copies are drawn.
        this.scaleX = scaleX;
        this.scaleY = scaleY;
        this.alpha = alpha;
        this.angle = angle;
        this.x = x;
        this.y = y;
    }

    public override void onHit(FlxSprite _object)
    {
    }

    public override void draw()
    {
        base.draw();
    }
}
