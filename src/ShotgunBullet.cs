/*
 * Implements a short-lived shotgun pellet that slows down quickly and changes scale with its
 * speed. Each update removes speed in proportion to the current speed, sets scale from the
 * remaining speed through scaleclamp, and counts life down, killing the pellet when life runs out
 * or scaleX reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;



public class ShotgunBullet : PlayerBullet
{
    public float life;

    protected float lastHitTimer;

    protected static Point pos = new Point(0f, 0f, 0f, 0);

    public static ChanceStruct<int> bulletBounceAngles;

    protected static int bounceCounter = 0;

    protected static int shouldBounceCounter = 0;

    public ShotgunBullet()
    {
    }

    static ShotgunBullet()
    {
        ShotgunBullet.bulletBounceAngles = new ChanceStruct<int>(new List<int>
        {
            0,
            5,
            10,
            15,
            20,
            25,
            30
        }, true);
        ShotgunBullet.bounceCounter = 0;
        ShotgunBullet.shouldBounceCounter = 0;
    }

    public void Construct(Weapon weapon)
    {
        this.Construct();
        this.weapon = weapon;
        this.loadGraphic(Data.instance.SpriteShotgunBullet, true, false, 0, 0);
        this.animation.add("0", new List<int>
        {
            0
        }, 30, true);
        this.animation.add("1", new List<int>
        {
            1
        }, 30, true);
        this.tag = Tags.SHOTGUN;
        FlxBasic._pBullets.add(this);
        base.gameObject.name = "SHOTGUN BULLET";
    }

    public override void update()
    {
        // A drag of 4 × speed × dt makes speed decay in proportion to itself, removing about 6.4%
        // per frame at dt 0.016.
        this.motion_add(4f * this.totalVelocity() * this.timeElapsed, this.getDirection() + 180f);
        this.scaleX = this.scaleclamp(this.totalVelocity(), 0f, this.speed, 0.5f, 3f);
        this.scaleY = this.scaleclamp(this.totalVelocity(), 0f, this.speed, 0.2f, 1f);
        // Life starts at 3 on reset and drops by 24 per second, so a pellet lasts about 3 / 24 =
        // 0.125 s.
        this.life -= 24f * this.timeElapsed;
        if (this.life < 0f || this.scaleX <= 0f)
        {
            this.kill();
        }
        base.update();
    }

    public override bool SATOverlap(FlxMover _object)
    {
        // Hits count only while lastHitTimer is zero or below; reset sets it to 0.
        return this.lastHitTimer <= 0f && base.SATOverlap(_object);
    }

    public override void reset()
    {
        base.reset();
        this.life = 3f;
        this.scaleX = (this.scaleY = 1f);
        this.lastHitTimer = 0f;
    }

    public override void onHit(FlxSprite _object)
    {
        if (this.createEffectOnHit)
        {
            SFX.PlayerShotgunBulletHit();
            int sparkCount = 3;
            // Spread ammo cuts the sparks per hit from three to one.
            if (this.player.spreadAmmo > 0f)
            {
                sparkCount = 1;
            }
            for (int i = 0; i < sparkCount; i++)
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

    public override void killOffscreen(int dist = 0)
    {
        // Uses a fixed margin of -80 and ignores dist.
        if (!this.onScreen(null, -80, false))
        {
            this.kill();
        }
    }
}
