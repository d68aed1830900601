/*
 * Base type for drifting gas clouds. Each cloud adds itself to game.gases on Construct, counts its
 * age in update, and provides collision passes that subclasses call from their own update. Player
 * and enemy bullets that overlap the cloud are used up by onHit, push the cloud away, and spawn a
 * hit effect chosen by gasType. Walking enemies shove the cloud aside, while soldiers that touch
 * it are killed.
 */
using UnityEngine;


public class Gas : FlxSprite
{
    public bool moved;
    protected float timeSinceSpawn;

    protected float maxLife = 2.0f;
    /// <summary>
    /// Public so neighbouring clouds can read it. Subclasses let neighbours average or pull a
    /// cloud's velocity only while this is below zero, and they count it down every frame.
    /// </summary>
    public float touchedBulletTimer;
    /// <summary>
    /// Damage added up from gas-destroying player bullets; the cloud is killed once the total
    /// passes 0.3.
    /// </summary>
    float bulletHits;
    public GAS_TYPE gasType;
    public Gas()
    {

    }
    public new void Construct()
    {
        Construct(0f, 0f, null, false);

        game.gases.add(this);
    }
    /// <summary>
    /// Nothing happens until interacts is true. Aliens and flying enemies are never affected; only
    /// enemies that exist and have spawned are checked.
    /// </summary>
    protected void checkInteractionWithEnemies()
    {
        for (int i = 0; i < enemies.members.Count; i++)
        {
            Enemy enemy = enemies.members[i];

            if (enemy != null && enemy.exists && enemy.spawned)
            {
                float myX = _x;
                float enemyX = enemy._x;
                float myY = _y;
                float enemyY = enemy._y;

                if (this.interacts)
                {
                    if (enemy.isAlien == false)
                    {
                        if (enemy.isSoldier)
                        {
                            // Soldiers use small radii: 1.3 times this cloud's minimum radius
                            // against twice the soldier's. A touch kills the soldier and nudges
                            // the cloud by 20 along its own angle.
                            if (UMath.CircleOverlaps(myX, myY, 1.3f * radius_min, enemyX, enemyY, enemy.radius_min * 2))
                            {
                                motion_add(20f, angle);
                                enemy.kill();
                            }
                        }
                        else
                        {
                            if (!enemy.isFlying)
                            {
                                if (UMath.CircleOverlaps(myX, myY, radius_max, enemyX, enemyY, enemy.radius_max))
                                {


                                    // Adding 180 degrees turns the direction towards the enemy
                                    // into one away from it. Walking enemies push the cloud off at
                                    // 1200 per second and are not harmed.
                                    float dir = 180f + angleTowards(enemy._x, enemy._y);
                                    motion_add(1200f * timeElapsed, dir);
                                }
                            }

                        }
                    }

                }
            }
        }
    }
    protected void createEffectWhenStopsBullet(FlxSprite pBullet)
    {
        for (int i = 0; i < 1; i++)
        {
            GasHitEffect ef = null;

            if (this.gasType == GAS_TYPE.BLACK)
            {
                ef = GasBlackHitEffect.spawn(pBullet._x + randomRange(5f, -5f), pBullet._y + randomRange(5f, -5f));

            }

            else if (this.gasType == GAS_TYPE.POISON)
            {
                ef = GasPoisonHitEffect.spawn(pBullet._x + randomRange(5f, -5f), pBullet._y + randomRange(5f, -5f));

            }

            else
            {
                ef = GasFireHitEffect.spawn(pBullet._x + randomRange(5f, -5f), pBullet._y + randomRange(5f, -5f));

            }

            // The spawn position is overwritten. The effect is moved from the cloud's centre by
            // half its scaled width and height along the line between bullet and cloud, turned up
            // to 45 degrees either side of that line, and launched at speed 100 in a direction
            // also spread 45 degrees either way.
            float dir = PH.angleTowards(pBullet._x, pBullet._y, _x, _y);
            ef.angle = dir - 45f + UMath.random() * 90f;
            ef._x = _x + lengthdir_x(width * scaleX / 2f, dir);
            ef._y = _y + lengthdir_y(height * scaleY / 2f, dir);
            ef.setVelocity(100f, 180f + ef.angle - 45f + UMath.random() * 90f);

        }

    }
    protected virtual void checkInteractionWithPlayersBullets()
    {
        for (int i = 0; i < pBullets.members.Count; i++)
        {
            EnemyHitBullet bullet = pBullets.members[i];

            if (bullet != null && bullet.exists && bullet.SATOverlap(this))
            {
                // Pushes the cloud away from the player at 12000 per second and also shifts it at
                // once by 4 units per point of bullet damage; for example, damage 2 moves it 8
                // units.
                motion_add(12000f * timeElapsed, player.angleTowards(_x, _y));
                x += lengthdir_x(4f * bullet.damage, player.angleTowards(_x, _y));
                y += lengthdir_y(4f * bullet.damage, player.angleTowards(_x, _y));

                createEffectWhenStopsBullet(bullet);
                SFX.GasHitByBullet();
                // Cleared before onHit so that the bullet's own hit effect gives way to the gas
                // effect just spawned.
                bullet.createEffectOnHit = false;

                bullet.onHit(this);

                // With the upgrade, each gas-destroying bullet wears the cloud down. Two hits of
                // damage 0.2 add up to 0.4, which passes 0.3 and kills the cloud.
                if (player.upgrade_missiles_destroy_poison_gas && bullet.destroysGasOnHit)
                {
                    bulletHits += bullet.damage;

                    if (bulletHits > 0.3f)
                    {
                        kill();
                    }
                }
            }
        }
    }

    protected virtual void checkInteractionWithEnemyBullets()
    {
        for (int i = 0; i < eBullets.members.Count; i++)
        {
            Bullet bullet = eBullets.members[i];

            // Bullets that are deflected, or whose timeSinceDeflected is still above zero, pass
            // through untouched.
            if (bullet != null && bullet.exists && !bullet.deflected && bullet.timeSinceDeflected <= 0 && bullet.SATOverlap(this))
            {
                motion_add(4000f * timeElapsed, bullet.angleTowards(_x, _y));

                bullet.createEffectOnHit = false;
                createEffectWhenStopsBullet(bullet);

                bullet.onHit(this);
                SFX.GasHitByBullet();
            }
        }
    }
    public override void update()
    {
        base.update();

        timeSinceSpawn += timeElapsed;
    }
    public override void reset()
    {
        base.reset();

        timeSinceSpawn = 0f;
        bulletHits = 0f;
    }
}
