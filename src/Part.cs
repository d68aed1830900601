/*
 * Bullet-like fragment of a destroyed enemy that carries a share of the enemy's health as damage.
 * It slows along a curving path, shrinks to 60 percent of its start scale and is then killed.
 * While its short life timer runs, it rolls every tenth of a second for a small explosion whose
 * sound fades, and it can end that timer with one louder three-effect explosion. Effects come from
 * game.explosionEffects; each one is constructed on first use and reset every time it is taken.
 */
using UnityEngine;
using System.Collections.Generic;

public class Part : EnemyHitBullet
{
    public static ChanceStruct<bool> expChance;
    public bool spawnAmmo;

    public int explosionsNumber = 1;


    protected float speedMulti = 1.25f;
    protected float addedDir;


    protected float spawnExplosionTimer;
    protected float lifeTimer;
    protected float totalLife;

    protected int explosionsSpawnedCount;

    public static int skipCounter;

    public int explosionsCounter;

    public bool playFinalExplosion;
    public float expVolumeMulti = 1f;

    protected float smokeTimer;

    static Part()
    {
        // One entry in five is true, so about one roll in five spawns an explosion.
        expChance = new ChanceStruct<bool>(new List<bool>()
        {
            true,
            false,
            false,
            false,
            false
        }, true);
        skipCounter = 0;
    }
    public float startScale = 1f;
    public Part()
    {

    }
    public new void Construct()
    {
        base.Construct();

        persist = true;
        isPart = true;
    }
    public override void reset()
    {
        base.reset();

        this.spawnAmmo = false;

        if (UMath.random() > 0.5f)
        {
            this.addedDir = -(20f + UMath.random() * 25f);
        }
        else
        {
            this.addedDir = 20f + UMath.random() * 25f;
        }
        this.smokeTimer = 0f;

        scaleX = scaleY = 1f;

        parent = null;
        // The timer lasts between 0.333 and 0.5 seconds of scaled time; totalLife keeps the start
        // value for choosing the animation.
        this.lifeTimer = this.totalLife = 0.333f + UMath.random() * 0.167f;
        this.explosionsSpawnedCount = 0;

        expVolumeMulti = 1f;

        explosionsCounter = 0;

        damage = 1;
        this.spawnExplosionTimer = 0f;
        playFinalExplosion = false;
        visible = true;
    }
    public void ini(Enemy enemy, int totalPieces)
    {
        velocity.x = velocity.y = 0f;

        // Splits the enemy's health evenly; for example, 90 health over 3 pieces gives 30 each.
        // totalPieces must not be zero.
        damage = enemy.health / totalPieces;
    }
    public override void update()
    {
        base.update();

        float dt = timeElapsed * speedMulti;

        // The first drag opposes travel. The second is half as strong and turned by addedDir,
        // which is 20 to 45 degrees to either side; its sideways part bends the path.
        motion_add(totalVelocity() * dt, getDirection() + 180f);
        motion_add((totalVelocity() * dt) / 2f, getDirection() + 180f + this.addedDir);

        float minScale = 0.6f;
        // With startScale 1 the scale drops by 0.72 per scaled second, which is 0.9 per real
        // second because speedMulti is 1.25. It falls from 1 to 0.6 in about 0.44 seconds, and
        // then the part is killed.
        scaleX -= this.startScale / 1.25f * 1.5f * 0.6f * dt;

        if (scaleX < minScale * startScale)
        {
            scaleX = minScale * startScale;
        }
        scaleY = scaleX;
        spawnExplosionEffects();

        if (scaleX <= minScale * startScale)
        {
            kill();
        }
    }
    protected void spawnExplosionEffects()
    {
        // Once the timer reaches zero it stays there and this method returns at once, so
        // finalExplosion can fire only on the frame the timer hits zero.
        if (this.lifeTimer <= 0f)
        {
            return;
        }
        float dt = timeElapsed * speedMulti;
        this.lifeTimer -= dt;
        if (this.lifeTimer < 0f)
        {
            this.lifeTimer = 0f;
        }
        // Gains 10 per scaled second, giving one roll every 0.1 scaled seconds.
        this.spawnExplosionTimer += 10f * dt;
        if (this.spawnExplosionTimer >= 1f)
        {
            this.spawnExplosionTimer -= 1f;
            if (Part.expChance.getRndElement(true, false))
            {
                if (game != null)
                {
                    ExplosionEffect eEnemyExplosionPart = game.explosionEffects.recycleFromThis(0);
                    if (!eEnemyExplosionPart._constructed)
                    {
                        eEnemyExplosionPart.Construct();
                    }
                    eEnemyExplosionPart.reset();
                    // A remaining-time ratio that rounds to 1 gives animation 1; one that rounds
                    // to 0 gives animation 3.
                    eEnemyExplosionPart.setAnimation((int)UMath.max(1f, (float)(3 - 3 * UMath.round(this.lifeTimer / this.totalLife))));
                    eEnemyExplosionPart._x = _x;
                    eEnemyExplosionPart._y = _y;

                    if (parent != null)
                    {
                        eEnemyExplosionPart.offX = _x - parent._x;
                        eEnemyExplosionPart.offY = _y - parent._y;
                    }

                }

                this.explosionsSpawnedCount++;
                // Each explosion is quieter than the last: the first plays at 0.129, the seventh
                // at 0.003, and from the eighth on the volume is 0.
                float volume = 0.15f - (float)this.explosionsSpawnedCount * 0.021f;
                if (volume < 0f)
                {
                    volume = 0f;
                }
                SFX.ExplosionEnemyParts(volume, this.expVolumeMulti);
            }
        }
        if (this.playFinalExplosion)
        {
            if (this.lifeTimer <= 0f)
            {
                this.finalExplosion();
            }
        }
    }

    protected void finalExplosion()
    {
        SFX.ExplosionEnemyPartsFinal(this.expVolumeMulti);
        if (game != null)
        {
            for (int i = 0; i < 3; i++)
            {
                ExplosionEffect eEnemyExplosionPart = game.explosionEffects.recycleFromThis(0);
                if (!eEnemyExplosionPart._constructed)
                {
                    eEnemyExplosionPart.Construct();
                }
                eEnemyExplosionPart.reset();
                eEnemyExplosionPart._x = _x;
                eEnemyExplosionPart._y = _y;
                eEnemyExplosionPart.setAnimation(4f);
            }
        }
    }
    protected bool skipExplosionDependingOnFPS()
    {
        int interval = 1;
        Part.skipCounter++;
        return Part.skipCounter % interval == 0;
    }
    public override void draw()
    {

        base.draw();



    }
    public override void kill()
    {
        base.kill();
    }

}
