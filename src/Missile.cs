/*
 * Implements a player missile that accelerates to a fixed top speed and steers toward a single
 * locked enemy. Each update sets the level-based search range and steering cone, pins velocity to
 * speed along angle, searches for a target until one has been found, and steers toward it; at
 * level 3 and up the missile also bends toward the mouse after 0.3 s. Steering adds an impulse
 * with motion_add and takes the resulting direction as the new angle. The next update's
 * setVelocity then restores the magnitude to speed, so steering turns the missile without changing
 * its speed.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using UnityEngine;



public class Missile : PlayerBullet
{
    protected FlxSprite target;

    protected float findTargetEnemyTimer;

    protected float maxFollowAngleDiff;

    public FlxSprite trail;

    public FlxSprite superTrail;

    public float spreadAngle;

    protected float minTargetDistance;

    protected int targetCount;

    protected float trailOffsetX = -30f;

    protected float takeNewPositionTimer;

    protected List<List<float>> oldPositions;

    private float followMouseLife;

    protected float trailOffsetY;

    public float realStartAngle;

    protected static int g = 0;

    public static Point pos = new Point(0f, 0f, 0f, 0);

    public static Point off = new Point(-10f, 0f, 0f, 0);

    public Missile()
    {
    }

    public void Construct(Weapon weapon)
    {
        this.Construct();
        this.weapon = weapon;
        this.loadGraphic(Data.instance.SpritePlayerMissileSingle, false, false, 0, 0);
        this.damage = 1.15f;
        this.destroysGasOnHit = true;
        this.maskScale = 1.25f;
        this.mask = new Polygon(this, null, this.maskScale, true, 0f);
        // The trail sprites are created only once per missile and are kept across later Construct
        // calls.
        if (this.trail == null)
        {
            this.trail = FlxNew.Create<FlxSprite>(false);
            this.trail.Construct(0f, 0f, null, false);
            this.trail.loadGraphic(Data.instance.SpritePlayerMissileTrail, false, false, 0, 0);
        }
        if (this.superTrail == null)
        {
            this.superTrail = FlxNew.Create<FlxSprite>(false);
            this.superTrail.Construct(0f, 0f, null, false);
            this.superTrail.loadGraphic(Data.instance.SpritePlayerSuperMissileTrail, false, false, 0, 0);
        }
        // This vertical offset centres the trail on the missile's height.
        this.trailOffsetY = this.height / 2f - this.trail.height / 2f;
        FlxBasic._pBullets.add(this);
        this.tag = Tags.MISSILE;
    }

    public static void addTrailAnims()
    {
    }

    public override void reset()
    {
        base.reset();
        this.speed = 400f;
        this.target = null;
        // Starting above the 0.1 s interval makes the first findTargetEnemy call search at once,
        // because it adds elapsed time before testing.
        this.findTargetEnemyTimer = 0.11f;
        this.trail.x = -1000f;
        this.trail.y = -1000f;
        this.targetCount = 0;
        this.followMouseLife = 0f;
    }

    protected void explode(bool moveToScreen = false)
    {
        this.createExplosionEffect(moveToScreen);
        this.createExplosionSound();
    }

    public override void kill()
    {
        base.kill();
    }

    public override void onHit(FlxSprite _object)
    {
        if (this.createEffectOnHit)
        {
            // With effects enabled, a hit produces three jittered explosion effects here plus
            // three more from explode, six in all.
            SFX.PlayerMissileHit();
            for (int i = 0; i < 3; i++)
            {
                ExplosionEffect explosion = this.game.explosionEffects.recycleFromThis(0);
                if (!explosion._constructed)
                {
                    explosion.Construct();
                }
                explosion.reset();
                explosion._x = this._x + this.randomRange(5f, -5f);
                explosion._y = this._y + this.randomRange(5f, -5f);
            }
        }
        this.explode(false);
        this.kill();
    }

    public override void killOffscreen(int dist = 0)
    {
        // The requested margin is ignored, so the missile is killed as soon as it leaves the
        // screen.
        dist = 0;
        if (!this.onScreen(null, dist, false))
        {
            this.kill();
        }
    }

    protected void createExplosionEffect(bool moveToScreen = false)
    {
        for (int i = 0; i < 3; i++)
        {
            ExplosionEffect effect = this.game.explosionEffects.recycleFromThis(0);
            if (!effect._constructed)
            {
                effect.Construct();
            }
            effect.reset();
            effect._x = this._x;
            effect._y = this._y;
            if (moveToScreen)
            {
                effect.moveToScreenAtSameAngle(60, 4);
            }
            effect.setAnimation(0f);
            effect.limitVelocity(100f);
        }
    }

    protected void createExplosionSound()
    {
    }

    protected void findTargetEnemy()
    {
        this.findTargetEnemyTimer += this.timeElapsed;
        // The search runs at most once per 0.1 s of accumulated time. The interval is subtracted,
        // so leftover time carries over.
        if (this.findTargetEnemyTimer > 0.1f)
        {
            this.findTargetEnemyTimer -= 0.1f;
            this.target = null;
            Enemy target = null;
            for (int i = 0; i < this.game.enemies.members.Count; i++)
            {
                Enemy enemy = this.game.enemies.members[i];
                if (!(enemy == null) && enemy.exists && enemy.spawned && !enemy.immortal && !(enemy.tag == "NUKE TARGET") && enemy.onScreen(null, 20, true))
                {
                    // Any enemy farther away than the best one found so far is skipped. The
                    // closest enemy inside minTargetDistance that passes both angle tests becomes
                    // the target: one test is against the current angle, the other against
                    // realStartAngle.
                    if (!(target == null) && this.distanceTo(enemy._x, enemy._y) > this.distanceTo(target._x, target._y))
                    {
                        continue;
                    }
                    float angleToEnemy = this.angleTowards(enemy._x, enemy._y);
                    if (this.distanceTo(enemy._x, enemy._y) < this.minTargetDistance && PH.isAngleInZone(this.angle, angleToEnemy, this.maxFollowAngleDiff) && PH.isAngleInZone(angleToEnemy, this.realStartAngle, this.maxFollowAngleDiff))
                    {
                        target = enemy;
                    }
                }
            }
            this.target = target;
            if (this.target != null)
            {
                // Counting a successful lock stops update from calling this search again, so a
                // missile locks on at most once. If that target dies, it is cleared and not
                // replaced.
                this.targetCount++;
            }
        }
    }

    protected void followEnemy()
    {
        if (this.target != null && this.target.exists && this.distanceTo(this.target._x, this.target._y) < this.minTargetDistance)
        {
            float angleToTarget = this.angleTowards(this.target._x, this.target._y);
            if (PH.isAngleInZone(this.angle, angleToTarget, this.maxFollowAngleDiff) && PH.isAngleInZone(angleToTarget, this.realStartAngle, this.maxFollowAngleDiff))
            {
                // Steering strength is 4400 at level 1 or below and 5000 at level 2 and up, scaled
                // by elapsed time.
                float steeringAcceleration = 3500f;
                if (this.weapon.weaponLevel <= 1)
                {
                    steeringAcceleration = 4400f;
                }
                if (this.weapon.weaponLevel >= 2)
                {
                    steeringAcceleration = 5000f;
                }
                this.motion_add(steeringAcceleration * this.timeElapsed, this.angleTowards(this.target._x, this.target._y));
                this.angle = this.getDirection();
            }
        }
    }

    protected void followMouse()
    {
        float angleToMouse = this.angleTowards(FlxG.mouse.x, FlxG.mouse.y);
        if (PH.isAngleInZone(this.angle, angleToMouse, this.maxFollowAngleDiff) && PH.isAngleInZone(angleToMouse, this.realStartAngle, this.maxFollowAngleDiff))
        {
            this.motion_add(6000f * this.timeElapsed, this.angleTowards(FlxG.mouse.x, FlxG.mouse.y));
            this.angle = this.getDirection();
        }
    }

    public override void update()
    {
        // Range and cone are 550 and 120 up to level 1, and 660 and 150 from level 2. Level 3 and
        // up adds another 500 and 30, giving 1160 and 180.
        if (this.weapon.weaponLevel <= 1)
        {
            this.minTargetDistance = 550f;
        }
        else if (this.weapon.weaponLevel >= 2)
        {
            this.minTargetDistance = 660f;
        }
        if (this.weapon.weaponLevel <= 1)
        {
            this.maxFollowAngleDiff = 120f;
        }
        else if (this.weapon.weaponLevel >= 2)
        {
            this.maxFollowAngleDiff = 150f;
        }
        if (this.weapon.weaponLevel >= 3)
        {
            this.minTargetDistance += 500f;
            this.maxFollowAngleDiff += 30f;
        }
        // Angle and direction are taken from the current velocity before the base update, so the
        // previous frame's steering sets the heading.
        this.angle = (this.direction = this.getDirection());
        base.update();
        // Speed grows by 2400 per second up to 800. From the reset value of 400, the cap is
        // reached after about 400 / 2400 ≈ 0.17 s.
        this.speed += 2400f * this.timeElapsed;
        if (this.speed > 800f)
        {
            this.speed = 800f;
        }
        // Rebuilding velocity from speed and angle each frame keeps its magnitude equal to speed.
        this.setVelocity(this.speed, this.angle);
        this.direction = this.getDirection();
        if (this.target != null && !this.target.exists)
        {
            this.target = null;
        }
        if (this.targetCount < 1)
        {
            this.findTargetEnemy();
        }
        this.followEnemy();
        if (this.weapon.weaponLevel >= 3)
        {
            // Mouse steering starts once the missile has lived 0.3 s and uses the same two cone
            // tests as enemy steering.
            this.followMouseLife += this.timeElapsed;
            if (this.followMouseLife > 0.3f)
            {
                this.followMouse();
            }
        }
    }

    public override void draw()
    {
        Missile.pos.setTo(this._x, this._y, 0f, 0);
        // The trail is drawn before the missile, so it is drawn underneath. It is attached through
        // the shared static off point at -10 along the missile's angle.
        if (this.weapon.weaponLevel < 3)
        {
            this.trail.attachPositionTo(Missile.pos, this.angle, Missile.off, this);
            this.trail.angle = this.angle;
            this.trail.update();
            this.trail.draw();
        }
        else
        {
            this.superTrail.attachPositionTo(Missile.pos, this.angle, Missile.off, this);
            this.superTrail.angle = this.angle;
            this.superTrail.update();
            this.superTrail.draw();
        }
        base.draw();
    }

    protected void drawBlurTrail(FlxSprite sprite, [Optional, DefaultParameterValue(1)] int precision, [Optional, DefaultParameterValue(0.6f)] float startAlpha, [Optional, DefaultParameterValue(0f)] float reduceScaleX, [Optional, DefaultParameterValue(0f)] float reduceScaleY, [Optional, DefaultParameterValue(0.1f)] float reduceAlpha, [Optional, DefaultParameterValue(BlendModes.BlendMode.Normal)] BlendModes.BlendMode blur)
    {
        // Every 0.016 × precision seconds the oldest history entry is dropped, and the sprite's
        // current position and angle are added at the front.
        this.takeNewPositionTimer -= this.timeElapsed;
        if (this.takeNewPositionTimer < 0f)
        {
            this.takeNewPositionTimer += 0.016f * (float)precision;
            this.oldPositions.pop<List<float>>();
            this.oldPositions.unshift(new List<float>
            {
                sprite._x,
                sprite._y,
                sprite.angle
            });
        }
        float scaleX = sprite.scaleX;
        float scaleY = sprite.scaleY;
        float alpha = sprite.alpha;
        float angle = sprite.angle;
        float x = sprite.x;
        float y = sprite.y;
        for (int i = 0; i < this.oldPositions.Count; i++)
        {
            List<float> oldPosition = this.oldPositions[i];
            if (oldPosition.Count == 3)
            {
                sprite._x = oldPosition[0];
                sprite._y = oldPosition[1];
                sprite.angle = oldPosition[2];
                // Copies fade by reduceAlpha per step and shrink cumulatively. Drawing stops at
                // the first copy whose scale or alpha is exactly 0, and the sprite's transform is
                // restored afterwards.
                sprite.alpha = startAlpha - (float)(i + 1) * reduceAlpha;
                sprite.scaleX -= reduceScaleX * sprite.scaleX;
                sprite.scaleY -= reduceScaleY * sprite.scaleX;
                if (sprite.scaleX < 0f)
                {
                    sprite.scaleX = 0f;
                }
                if (sprite.scaleY < 0f)
                {
                    sprite.scaleY = 0f;
                }
                if (sprite.scaleX == 0f || sprite.scaleY == 0f || sprite.alpha == 0f)
                {
                    break;
                }
                sprite.draw();
            }
        }
        sprite.scaleX = scaleX;
        sprite.scaleY = scaleY;
        sprite.alpha = alpha;
        sprite.angle = angle;
        sprite.x = x;
        sprite.y = y;
    }
}
