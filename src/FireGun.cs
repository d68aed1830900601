/*
 * Fires the player's fire-missile weapon. Each volley calls shootSingleMissile, which alternates
 * sides and fills a shared offset, and then fireBullet recycles a FireMissile from
 * Game.fireMissileBullets and launches it at a random angle inside a spread cone. Without spread
 * ammo every shootBullets call fires two missiles; with spread ammo, batches of four are released
 * on a 0.025 s timer. The static pos and off points are shared by all instances and are rewritten
 * just before each use.
 */
using System.Collections.Generic;
using UnityEngine;



public class FireGun : Weapon
{
    protected float spreadShootTimer;

    protected static Point pos;

    public static ChanceStruct<float> missileSpreadAngles;

    public static ChanceStruct<int> missileDirections;

    protected bool shootAtLeftSide;

    protected static Point off;

    public FireGun()
    {
    }

    static FireGun()
    {
        FireGun.pos = new Point(0f, 0f, 0f, 0);
        FireGun.missileSpreadAngles = new ChanceStruct<float>(new List<float>
        {
            0f,
            0.1f,
            0.2f,
            0.3f,
            0.4f,
            0.5f,
            0.6f,
            0.7f,
            0.8f,
            0.9f,
            1f
        }, true);
        FireGun.missileDirections = new ChanceStruct<int>(new List<int>
        {
            1,
            2,
            3,
            4,
            5,
            6
        }, true);
        FireGun.off = new Point(0f, 0f, 0f, 0);
    }

    public void Construct()
    {
        this.Construct("firegun", 0.1f, this.player.firegunLevel);
        // The shot interval shrinks by 0.01 per level; for example, level 2 gives 0.1 - 0.02 =
        // 0.08.
        this.setShootingSpeed(0.1f - this.weaponLevel * 0.01f);
        this.tag = Weapon.FIREGUN;
    }

    protected override Bullet fireBullet(float direction = 0, Point offset = null, float damageMulti = 1)
    {
        FireMissile bullet = Game.fireMissileBullets.recycleFromThis(0);
        if (!bullet._constructed)
        {
            bullet.Construct(this);
        }
        bullet.reset();
        bullet.weapon = this;
        FireGun.pos.setTo(this.player._x, this.player._y, 0f, 0);
        bullet.setPositionRelativeToParent(FireGun.pos, direction, offset, this.player);
        bullet.isSuper = (this.player.superAmmo > 0f);
        bullet.isSpread = true;
        if (this.player.spreadAmmo > 0f)
        {
            bullet.spreadAngle = 24f;
        }
        else
        {
            bullet.spreadAngle = 18f;
        }
        // The half-width of the cone ends up at 26 degrees, or 34 with spread ammo.
        bullet.spreadAngle += 8f;
        // A random factor r taken from the 0..1 table maps to the range direction - s .. direction
        // + s. For example, s = 26 and r = 0.3 give direction + 15.6 - 26 = direction - 10.4.
        float launchAngle = direction + 2f * bullet.spreadAngle * FireGun.missileSpreadAngles.getRndElement(true, false) - bullet.spreadAngle;
        bullet.setVelocity(bullet.speed, launchAngle);
        bullet.direction = launchAngle;
        bullet.angle = launchAngle;
        bullet.realStartAngle = launchAngle;
        return bullet;
    }

    public override void shootBullets()
    {
        SoundManager.playSound(SFX.SndPlayerMissile, 0.5f, 0f, false, false, false, false);
        if (this.player.spreadAmmo <= 0f)
        {
            for (int i = 0; i < 2; i++)
            {
                this.shootSingleMissile();
            }
            return;
        }
        // Only one batch of four fires per call, even if the timer has built up past 0.05 s,
        // because the interval is subtracted once.
        this.spreadShootTimer += this.timeElapsed;
        if (this.spreadShootTimer > 0.025f)
        {
            this.spreadShootTimer -= 0.025f;
            for (int j = 0; j < 4; j++)
            {
                this.shootSingleMissile();
            }
        }
    }

    protected void shootSingleMissile()
    {
        if (this.shootAtLeftSide)
        {
            // The vertical offset is 6 plus a table value of 1..6, so 7..12 units: positive on
            // this side and negative on the other. The flag flips after each missile, so
            // consecutive missiles alternate sides.
            FireGun.off.setTo(19f, (float)(6 + FireGun.missileDirections.getRndElement(true, false)), 0f, 0);
            this.fireBullet(this.player.angle, FireGun.off, 1f);
        }
        else
        {
            FireGun.off.setTo(19f, -(6 + FireGun.missileDirections.getRndElement(true, false)), 0f, 0);
            this.fireBullet(this.player.angle, FireGun.off, 1f);
        }
        this.shootAtLeftSide = !this.shootAtLeftSide;
    }

    protected override void playBulletSound()
    {
    }

    protected override float getVolume()
    {
        if (this.weaponLevel == 0)
        {
            this.shootSoundVolume = 0.8f;
        }
        else if (this.weaponLevel == 1)
        {
            this.shootSoundVolume = 0.65f;
        }
        else if (this.weaponLevel == 2)
        {
            this.shootSoundVolume = 0.6f;
        }
        else
        {
            this.shootSoundVolume = 0.45f;
        }
        // Each active ammo type multiplies the volume by 1.3. For example, level 0 with both types
        // active gives 0.8 × 1.69 = 1.352.
        if (this.player.superAmmo > 0f)
        {
            this.shootSoundVolume *= 1.3f;
        }
        if (this.player.spreadAmmo > 0f)
        {
            this.shootSoundVolume *= 1.3f;
        }
        return this.shootSoundVolume;
    }
}
