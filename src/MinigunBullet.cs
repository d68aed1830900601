/*
 * Implements a fast minigun round drawn from a pool, with three single-frame looks selected by
 * animation name. On hit it plays a sound and, when effects are enabled, spawns two sparks before
 * the base hit logic runs. When it leaves the screen while the weapon is level 2 and the round
 * shows look "2", it spawns sparks, and every second such exit sends a new round back at a
 * randomized angle. The counters for this are static, so they are shared by all rounds.
 */
using System.Collections.Generic;
using UnityEngine;



public class MinigunBullet : PlayerBullet
{
    public static int BULLET_LEVEL;

    protected static Point pos;

    protected static Point off;

    public static ChanceStruct<int> bulletBounceAngles;

    protected float life = 4f;

    protected float lastHitTimer;

    protected static int bounceCounter;

    protected static int shouldBounceCounter;

    public MinigunBullet()
    {
    }

    static MinigunBullet()
    {
        MinigunBullet.BULLET_LEVEL = 0;
        MinigunBullet.pos = new Point(0f, 0f, 0f, 0);
        MinigunBullet.off = new Point(0f, 0f, 0f, 0);
        MinigunBullet.bulletBounceAngles = new ChanceStruct<int>(new List<int>
        {
            0,
            5,
            10,
            15,
            20,
            25,
            30
        }, true);
        MinigunBullet.bounceCounter = 0;
        MinigunBullet.shouldBounceCounter = 0;
    }

    public void Construct(Weapon weapon)
    {
        this.Construct();
        this.weapon = weapon;
        this.tag = Tags.MINIGUN_BULLET;
        this.loadGraphic(Data.instance.SpriteMinigunBullets, true, false, 0, 0);
        this.animation.add("0", new List<int>
        {
            0
        }, 30, true);
        this.animation.add("1", new List<int>
        {
            1
        }, 30, true);
        this.animation.add("2", new List<int>
        {
            2
        }, 30, true);
        this.animation.play("0", false, 0);
        this.antialiasing = true;
        FlxBasic._pBullets.add(this);
        this.destroysGasOnHit = false;
    }

    public override void reset()
    {
        base.reset();
        this.speed = 1400f;
        this.life = 0f;
        this.lastHitTimer = 0f;
        this.scaleX = (this.scaleY = 1f);
    }

    public override void onHit(FlxSprite _object)
    {
        SFX.PlayerMinigunBulletHit();
        if (this.createEffectOnHit)
        {
            for (int i = 2, j = 0; j < i; j++)
            {
                AutoCannonBulletHitEffect effect = this.game.bulletSparksEffects.recycleFromThis(0);
                if (!effect._constructed)
                {
                    effect.Construct();
                }
                effect.reset();
                effect.ini(this);
            }
        }
        base.onHit(_object);
    }

    public override bool SATOverlap(FlxMover _object)
    {
        // Hits register only while lastHitTimer is zero or below.
        return this.lastHitTimer <= 0f && base.SATOverlap(_object);
    }

    public override void killOffscreen(int dist = 0)
    {
        if (!this.onScreen(null, dist, false))
        {
            if (this.weapon.weaponLevel == 2 && this.animation.name == "2")
            {
                SFX.PlayerMinigunBulletHit();
                for (int i = 0; i < 2; i++)
                {
                    AutoCannonBulletHitEffect effect = this.game.bulletSparksEffects.recycleFromThis(0);
                    if (!effect._constructed)
                    {
                        effect.Construct();
                    }
                    effect.reset();
                    effect.ini(this);
                    // Each spark is moved 60 units toward the player and shrunk to 0.6.
                    effect.x += PH.lengthdir_x(60f, effect.angleTowards(this.player._x, this.player._y));
                    effect.y += PH.lengthdir_y(60f, effect.angleTowards(this.player._x, this.player._y));
                    effect.scaleX = (effect.scaleY = 0.6f);
                }
                bool shouldBounce = false;
                // This counter is shared across all rounds. It counts qualifying exits and resets
                // at 2, so only every second qualifying exit produces a bounce.
                MinigunBullet.shouldBounceCounter++;
                if (MinigunBullet.shouldBounceCounter == 2)
                {
                    shouldBounce = true;
                    MinigunBullet.shouldBounceCounter = 0;
                }
                if (shouldBounce)
                {
                    // The bounce offset a is 0..30 degrees from the table, and the shared
                    // bounceCounter flips its sign on alternate bounces. For example, the first
                    // bounce makes the counter 1 (odd), so a = 15 becomes -15.
                    float a = (float)MinigunBullet.bulletBounceAngles.getRndElement(true, false);
                    MinigunBullet.bounceCounter++;
                    if (MinigunBullet.bounceCounter % 2 == 1)
                    {
                        a *= -1f;
                    }
                    MinigunBullet bull = Game.minigunBullets.recycleFromThis(0);
                    if (!bull._constructed)
                    {
                        bull.Construct(this.weapon);
                    }
                    bull.reset();
                    bull.weapon = this.weapon;
                    // The new round heads back along this round's angle, reversed, plus a; for
                    // example, angle 10 with a = -15 gives 175. It starts 40 units back from the
                    // exit point along the reversed direction.
                    float direction = this.angle + a + 180f;
                    bull._x = this._x + PH.lengthdir_x(40f, this.direction + 180f);
                    bull._y = this._y + PH.lengthdir_y(40f, this.direction + 180f);
                    bull.setVelocity(bull.speed, direction);
                    bull.angle = direction;
                    // Playing look "0" means the new round cannot bounce again, since only rounds
                    // showing look "2" bounce.
                    bull.animation.play("0", false, 0);
                }
            }
            // The exiting round is killed whether or not it bounced.
            this.kill();
        }
    }

    public override void update()
    {
        base.update();
    }
}
