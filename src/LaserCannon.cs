/*
 * Runs a continuous beam weapon built on two pooled beam objects, a normal one and a spread one,
 * held in static fields and shown or hidden through their exists flag. Construct takes both beams
 * from Game.laserBullets and hides them. onEquip takes them again, loads sprites for the level and
 * shows the normal one. Each update first picks the beam from player.spreadAmmo, then shows it
 * once fire has been held for CHARGE_TIME, and draw pins the shown beam to the player's position
 * and angle.
 */
using UnityEngine;

public class LaserCannon : Weapon {
    /// <summary>
    /// True while laserBullet points at the spread beam, so the swap in
    /// switchBetweenSpreadAndNormal runs only when the spread-ammo state changes.
    /// </summary>
    protected bool isSpread;
    /// <summary>
    /// The beam in use, always one of the two static beams once Construct has run; update, draw,
    /// onDequip and playBulletSound all act on it.
    /// </summary>
    protected LaserBullet laserBullet;

    /// <summary>
    /// Seconds fire has been held; it drops back to 0 when fire is released and in reset.
    /// </summary>
    protected float chargeTimer;
    protected AudioSource chargingSound;

    protected float flickerTimer;

    /// <summary>
    /// Hold time before the beam shows; with a timeElapsed of 0.1 per update, the beam appears on
    /// the second held update.
    /// </summary>
    protected float CHARGE_TIME = 0.2f;

    public void Construct() {
        // The base Construct gets the player's laser level, and the formulas below read
        // weaponLevel after it.
        Construct("lasercannon", 1, player.laserLevel);
        tag = Weapon.LASER;

        float mult = 0.5f;
        // Equals 1.5 * (0.75 - weaponLevel / 12): level 0 gives 1.125 and level 1 gives 1.0.
        shootSoundDelay = 3 * mult * (0.75f - 0.25f * weaponLevel / 3);
        // The weaponLevel term is multiplied by 0, so every level gets 0.5 * 0.1333 = 0.06665.
        shootingSpeed = mult * (0.1333f / (1 + 0 * weaponLevel));

        // Both static beams are assigned together, so a non-null normal beam means an earlier
        // Construct left two beams out, and they are hidden before new ones are taken.
        if (laserBulletNormal != null) {
            laserBulletNormal.exists = false;
            laserBulletSpread.exists = false;
        }
        // Construct runs only when the pooled object's _constructed flag is unset; reset follows
        // every time.
        laserBulletNormal = Game.laserBullets.recycleFromThis();
        if (!laserBulletNormal._constructed) {
            laserBulletNormal.Construct(this);
        }
        laserBulletNormal.reset();
        laserBulletNormal.weapon = this;

        laserBulletSpread = Game.laserBullets.recycleFromThis();
        if (!laserBulletSpread._constructed) {
            laserBulletSpread.Construct(this);
        }
        laserBulletSpread.reset();
        laserBulletSpread.weapon = this;

        // Both beams start hidden; onEquip is what shows the normal one.
        laserBulletNormal.exists = false;
        laserBulletSpread.exists = false;
        laserBullet = laserBulletNormal;

        recoilStr = 0.24f;
        shakeStr = 2f;
    }

    public override void onEquip() {
        // These calls use the static beams, so Construct must have run before onEquip.
        laserBulletNormal.exists = false;
        laserBulletSpread.exists = false;

        laserBulletNormal = Game.laserBullets.recycleFromThis();
        if (!laserBulletNormal._constructed) {
            laserBulletNormal.Construct(this);
        }
        laserBulletNormal.reset();
        // Levels outside 0 to 2 load no sprite here.
        if (weaponLevel == 0) {
            laserBulletNormal.loadSprite(Data.instance.SpritePlayerLaserLvl1, 948, 32);
        } else if (weaponLevel == 1) {
            laserBulletNormal.loadSprite(Data.instance.SpritePlayerLaserLvl2, 955, 56);
        } else if (weaponLevel == 2) {
            laserBulletNormal.loadSprite(Data.instance.SpritePlayerLaserLvl3, 973, 86);
        }
        laserBulletNormal.weapon = this;

        laserBulletSpread = Game.laserBullets.recycleFromThis();
        if (!laserBulletSpread._constructed) {
            laserBulletSpread.Construct(this);
        }
        laserBulletSpread.reset();
        if (weaponLevel == 0) {
            laserBulletSpread.loadSprite(Data.instance.SpritePlayerLaserSpreadLvl1, 944, 132);
        } else if (weaponLevel == 1) {
            laserBulletSpread.loadSprite(Data.instance.SpritePlayerLaserSpreadLvl2, 942, 146);
        } else if (weaponLevel == 2) {
            laserBulletSpread.loadSprite(Data.instance.SpritePlayerLaserSpreadLvl3, 942, 160);
        }
        laserBulletSpread.weapon = this;

        // Equipping always ends on the normal beam; the next update swaps to spread if the player
        // has spread ammo, and hides the beam if fire isn't held.
        laserBullet = null;
        laserBullet = laserBulletNormal;
        laserBulletNormal.exists = true;
        laserBulletSpread.exists = false;

        isSpread = false;
    }

    public override void reset() {
        base.reset();
        chargeTimer = 0f;
        chargingSound = null;
    }

    /// <summary>
    /// When the spread state changes, the outgoing beam is hidden and the other shown, so at most
    /// one beam is visible; update hides it again in the same call if fire isn't held.
    /// </summary>
    protected void switchBetweenSpreadAndNormal() {
        if (player.spreadAmmo > 0) {
            if (!isSpread) {
                laserBullet.exists = false;
                laserBullet = null;
                laserBullet = laserBulletSpread;
                laserBullet.exists = true;
                isSpread = true;
            }
        } else {
            if (isSpread) {
                laserBullet.exists = false;
                laserBullet = null;
                laserBullet = laserBulletNormal;
                laserBullet.exists = true;
                isSpread = false;
            }
        }
    }

    #region Beam Charging
    /// <summary>
    /// Only the active beam needs hiding, because the swap keeps the other one hidden.
    /// </summary>
    public override void onDequip() {
        laserBullet.exists = false;
    }

    public override void update() {
        // The swap comes first so that charging and hiding act on the beam that matches the
        // current ammo.
        switchBetweenSpreadAndNormal();
        base.update();
        if (player.isShooting) {
            chargeTimer += timeElapsed;
            if (chargeTimer >= CHARGE_TIME) {
                // Scale and hit sound are reset only when the beam first appears, not on every
                // charged update.
                if (!laserBullet.exists) {
                    laserBullet.scaleX = laserBullet.scaleY = 1f;
                    laserBullet.playHitSFX = false;
                }
                laserBullet.exists = true;
                aimSpeed = 0.25f;
            }
        } else {
            chargeTimer = 0f;
            laserBullet.exists = false;
        }
        aimSpeed = 0.25f;
    }

    static protected Point pos = new Point();
    static protected Point off = new Point();
    /// <summary>
    /// Runs only while the beam is shown and places it each frame at the player's centre, turned to
    /// the player's angle.
    /// </summary>
    public override void draw() {
        if (laserBullet.exists) {
            pos.setTo(player._x, player._y);
            laserBullet.setPositionRelativeToParent(pos, player.angle, off, player);
            laserBullet.angle = player.angle;
        }
    }

    protected override void playBulletSound() {
        if (laserBullet.exists) {
            SFX.PlayerLaserShootingLoop();
        }
    }

    /// <summary>
    /// Volumes are 0.8, 0.65 and 0.6 for levels 0 to 2, else 0.45. Super and spread ammo each
    /// multiply by 1.3; for example, level 1 with both gives 0.65 * 1.69 = 1.0985.
    /// </summary>
    protected override float getVolume() {
        if (weaponLevel == 0) shootSoundVolume = 0.8f;
        else if (weaponLevel == 1) shootSoundVolume = 0.65f;
        else if (weaponLevel == 2) shootSoundVolume = 0.6f;
        else shootSoundVolume = 0.45f;
        if (player.superAmmo > 0) shootSoundVolume *= 1.3f;
        if (player.spreadAmmo > 0) shootSoundVolume *= 1.3f;
        return shootSoundVolume;
    }

    /// <summary>
    /// Static fields, so all LaserCannon instances share these two beams, and a later Construct
    /// hides beams an earlier one took.
    /// </summary>
    protected static LaserBullet laserBulletNormal = null;
    protected static LaserBullet laserBulletSpread = null;

    #endregion
}
