/*
 * Base class for player weapons, with string type names and fixed-interval firing. update calls
 * onPlayerShooting, which advances the shot timer only while the player is shooting. Once
 * shootingTimer reaches shootingSpeed, shoot calls shootBullets, the recoil hook and the sound
 * throttle, then subtracts whole periods. Subclasses supply shootBullets, fireBullet and
 * playBulletSound.
 */
using UnityEngine;


public class Weapon : FlxSprite
{
    public static string MINIGUN = "MINIGUN";
    public static string LASER = "LASER";
    public static string MISSILES = "MISSILES";
    public static string SHOTGUN = "SHOTGUN";
    public static string GRENADES = "GRENADES";
    public static string LIGHTNING = "LIGHTNING";
    public static string MINES = "MINES";
    public static string SNIPER = "SNIPER";
    public static string FIREGUN = "FIREGUN";

    protected string type = string.Empty;
    public int weaponLevel;

    public FlxSprite weaponParent;

    public float ammoConsumeSpeed = 1;

    protected float ammo;
    protected float maxAmmo = 999;

    public float shootingSpeed;
    public float shootingTimer;
    protected float fireOffset;

    public float aimSpeed = 1;

    protected float shakeStr = 4;
    protected float recoilStr = 1;
    protected float kickback;

    public void Construct(string _type, float shootSpeed, int level = 0)
    {
        Construct(0, 0);
        type = _type;
        // The level is stored one lower, so the default 0 gives weaponLevel -1.
        weaponLevel = level - 1;
        // Starting the timer equal to the period lets the first frame of shooting fire at once.
        setShootingSpeed(shootSpeed);
    }

    protected void recoilAndShakeOnShot()
    {
    }

    public virtual void onEquip()
    {
    }

    public virtual void onDequip()
    {
    }

    /// <summary>
    /// Negative amounts consume ammo, and the result is clamped to 0..maxAmmo.
    /// </summary>
    public void addAmmo(float amount)
    {
        ammo += amount;

        if (ammo > maxAmmo)
        {
            ammo = maxAmmo;
        }
        else if (ammo < 0)
        {
            ammo = 0;
        }
    }

    protected void setShootingSpeed(float value)
    {
        shootingTimer = shootingSpeed = value;
    }

    protected float shootSoundTimer;
    protected float shootSoundDelay = 0.75f;
    protected string bulletSoundClass;

    public virtual void shootBullets()
    {
    }

    protected virtual Bullet fireBullet(float direction = 0, Point offset = null, float damageMulti = 1)
    {
        return null;
    }

    public virtual void countDownShooting()
    {
        // Example: with a period of 0.1 and 60 fps frames, a shot fires about every sixth frame.
        shootingTimer += timeElapsed;

        if (shootingTimer >= shootingSpeed)
        {
            shoot();
        }
    }

    protected void shoot()
    {
        shootBullets();
        recoilAndShakeOnShot();
        updateBulletShootingSound();

        // Whatever remains after each shot is at most one period. Example: a timer of 0.35 with a
        // period of 0.1 ends at 0.05, and the skipped periods are dropped rather than fired.
        shootingTimer -= shootingSpeed;
        while (shootingTimer > shootingSpeed)
        {
            //this is just in case something "spends" many bullets
            //in a single shot, the amount of bullets can go outside the rate
            shootingTimer -= shootingSpeed;
        }
    }

    protected void updateBulletShootingSound()
    {
        // Counts frameElapsed, so the sound plays at most once per 0.75 s of accumulated shooting,
        // and not on the first shot.
        shootSoundTimer += frameElapsed;
        if (shootSoundTimer > shootSoundDelay)
        {
            shootSoundTimer -= shootSoundDelay;
            playBulletSound();
        }
    }

    protected float shootSoundVolume = 1;

    protected virtual void playBulletSound()
    {
    }

    protected virtual float getVolume()
    {
        // Always returns 1 and resets shootSoundVolume as it does so.
        shootSoundVolume = 1;
        return shootSoundVolume;
    }

    public override void update()
    {
        onPlayerShooting();
    }

    public virtual void onPlayerShooting()
    {
        if (player.isShooting)
        {
            countDownShooting();
        }
    }
}
