/*
 * Fires a stream of pooled bullets in patterns chosen by level. shootBullets sets the next fire
 * interval, fires the level's main pattern, then adds angled pairs while player.spreadAmmo is
 * above 0. fireBullet takes a MinigunBullet from Game.minigunBullets, places it at an offset from
 * weaponParent, sends it along the given direction and picks its animation and damage.
 * patternCounter, spreadPatternCounter and shellCounter persist between calls, so the patterns
 * alternate from shot to shot.
 */
using System.Collections.Generic;
using UnityEngine;

public class Minigun : Weapon {
    protected float currentShootingSpeed;
    protected int shellCounter;
    public void Construct() {
        Construct("minigun", 0.0833125f, player.minigunLevel);
        // One is added to the level from the base Construct, so the lowest player level fires the
        // level 1 pattern.
        weaponLevel += 1;

        float mult = 0.5f;
        shootSoundDelay = mult * 0.75f;
        // shootBullets replaces this interval through setShootingSpeed on every shot.
        shootingSpeed = mult * 0.1333f;

        tag = Weapon.MINIGUN;
        weaponParent = player;
    }

    public override void update() {
        base.update();
        // This is set after base.update and is the value the next shootBullets passes to
        // scaleclamp.
        currentShootingSpeed = 2;
    }

    protected float maxShootingSpeed = 6f;

    static protected Point pos = new Point();
    static protected Point off = new Point();
    override protected Bullet fireBullet(float direction = 0, Point offset = null, float damageMulti = 1f) {
        MinigunBullet bullet = Game.minigunBullets.recycleFromThis();
        if (!bullet._constructed) {
            bullet.Construct(this);
        }
        // This is a static field set on every shot, so it holds the level of the latest minigun to
        // fire.
        MinigunBullet.BULLET_LEVEL = weaponLevel;

        bullet.reset();
        bullet.weapon = this;
        pos.setTo(weaponParent._x, weaponParent._y);
        bullet.setPositionRelativeToParent(pos, direction, offset, weaponParent);
        bullet.setVelocity(bullet.speed, direction);
        bullet.angle = direction;
        bullet.exists = true;
        bullet.visible = true;
        // The name gets a random number from 0 to 100000.
        bullet.name = "MINIGUN BULLET" + UMath.round(UMath.random() * 100000);
        if (weaponLevel == 0) bullet.animation.play("0");
        if (weaponLevel == 1) bullet.animation.play("1");
        if (weaponLevel == 2) bullet.animation.play("2");

        // Damage is fixed per bullet: 0.25 with spread ammo, 0.33 without.
        if (player.spreadAmmo > 0) {
            bullet.damage = 0.25f;
        } else {
            bullet.damage = 0.33f;
        }
        return bullet;
    }

    public static ChanceStruct<int> minigunOffsets = new ChanceStruct<int>(new List<int>{ -6, -5, -4, -3, -2, -1, 0, 1, 2, 3, 4, 5, 6}, true);
    
    public static ChanceStruct<int> spreadAngles = new ChanceStruct<int>(new List<int>{ 0, 0, -1, -2, 1, 2, 3, -3}, true);

    protected int patternCounter = 0;
    protected int spreadPatternCounter = 0;
    protected int shootCounter = 0;
    protected int shakeCounter = 0;
    protected bool spawnShells = true;

    protected bool shooting = true;

    override public void shootBullets() {
        // shoot speed
        float delayFactor = scaleclamp(currentShootingSpeed, 0, maxShootingSpeed, 1, 0.08f);
        setShootingSpeed(0.21328f * delayFactor / 4);

        shakeCounter++;

        // Shells are flagged on every third call: shellCounter values 0, 3, 6 give true, and 1, 2,
        // 4, 5 give false.
        if (shellCounter % 3 == 0) {
            spawnShells = true;
        } else {
            spawnShells = false;
        }
        shellCounter++;

        // Level 0 alternates one centre bullet with a pair at y = ±8. Level 1 alternates pairs at
        // ±5 and ±14. Level 2 fires five bullets every call, at 0, ±7 and ±10.
        if (weaponLevel == 0) {
            if (patternCounter == 0) {
                off.setTo(7, 0);
                fireBullet(weaponParent.angle, off, 1);
            } else if (patternCounter == 1) {
                off.setTo(7, 8);
                fireBullet(weaponParent.angle, off, 1);
                off.setTo(7, -8);
                fireBullet(weaponParent.angle, off, 1);
            }
            patternCounter++;
            if (patternCounter > 1) patternCounter = 0;
        } else if (weaponLevel == 1) {
            if (patternCounter == 0) {
                off.setTo(7, -5);
                fireBullet(weaponParent.angle, off, 1);
                off.setTo(7, 5);
                fireBullet(weaponParent.angle, off, 1);
            } else if (patternCounter == 1) {
                off.setTo(7, 14);
                fireBullet(weaponParent.angle, off, 1);
                off.setTo(7, -14);
                fireBullet(weaponParent.angle, off, 1);
            }
            patternCounter++;
            if (patternCounter > 1) patternCounter = 0;
        } else if (weaponLevel == 2) {
            off.setTo(7, 0);
            fireBullet(weaponParent.angle, off, 1);
            off.setTo(7, -7);
            fireBullet(weaponParent.angle, off, 1);
            off.setTo(7, 7);
            fireBullet(weaponParent.angle, off, 1);
            off.setTo(7, 10);
            fireBullet(weaponParent.angle, off, 1);
            off.setTo(7, -10);
            fireBullet(weaponParent.angle, off, 1);
            patternCounter++;
            if (patternCounter > 1) patternCounter = 0;
        }

        // Level 0 cycles spreadPatternCounter through 0 to 3, firing pairs at ±4 degrees on step 0
        // and ±8 on step 2, and nothing on steps 1 and 3. Levels 1 and 2 both take the next
        // branch, alternating ±5 and ±10 every call.
        if (player.spreadAmmo > 0) {
            if (weaponLevel == 0) {
                if (spreadPatternCounter == 0) {
                    off.setTo(7, 8);
                    fireBullet(weaponParent.angle + 4, off, 1);
                    off.setTo(7, -8);
                    fireBullet(weaponParent.angle - 4, off, 1);
                } else if (spreadPatternCounter == 2) {
                    off.setTo(7, 8);
                    fireBullet(weaponParent.angle + 8, off, 1);
                    off.setTo(7, -8);
                    fireBullet(weaponParent.angle - 8, off, 1);
                }
                spreadPatternCounter++;
                if (spreadPatternCounter > 3) spreadPatternCounter = 0;
            } else if (weaponLevel == 1 || weaponLevel == 2) {
                if (spreadPatternCounter == 0) {
                    off.setTo(7, 8);
                    fireBullet(weaponParent.angle + 5, off, 1);
                    off.setTo(7, -8);
                    fireBullet(weaponParent.angle - 5, off, 1);
                } else if (spreadPatternCounter == 1) {
                    off.setTo(7, 8);
                    fireBullet(weaponParent.angle + 10, off, 1);
                    off.setTo(7, -8);
                    fireBullet(weaponParent.angle - 10, off, 1);
                }
                spreadPatternCounter++;
                if (spreadPatternCounter > 1) spreadPatternCounter = 0;
            } else if (weaponLevel == 2) {
                if (spreadPatternCounter == 0) {
                    off.setTo(7, 8);
                    fireBullet(weaponParent.angle + 6, off, 1);
                    off.setTo(7, -8);
                    fireBullet(weaponParent.angle - 6, off, 1);
                } else if (spreadPatternCounter == 1) {
                    off.setTo(7, 8);
                    fireBullet(weaponParent.angle + 12, off, 1);
                    off.setTo(7, -8);
                    fireBullet(weaponParent.angle - 12, off, 1);
                } else if (spreadPatternCounter == 2) {
                    off.setTo(7, 8);
                    fireBullet(weaponParent.angle + 18, off, 1);
                    off.setTo(7, -8);
                    fireBullet(weaponParent.angle - 18, off, 1);
                }
                spreadPatternCounter++;
                if (spreadPatternCounter > 1) spreadPatternCounter = 0;
            }
        }
    }

    override protected void playBulletSound() {
        int index = 0;
        // Super ammo shifts the loop sound index from 0 to 4.
        if (player.superAmmo > 0) {
            index += 4;
        }
        SFX.PlayerMinigunShootingLoop(index, shootSoundVolume);
    }

    /// <summary>
    /// Base volume is 0.8, and super and spread ammo each multiply it by 1.3; with both, 0.8 * 1.69
    /// = 1.352.
    /// </summary>
    override protected float getVolume() {
        shootSoundVolume = 0.8f;
        if (player.superAmmo > 0) shootSoundVolume *= 1.3f;
        if (player.spreadAmmo > 0) shootSoundVolume *= 1.3f;
        return shootSoundVolume;
    }
}
