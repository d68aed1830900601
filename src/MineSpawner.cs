/*
 * Drops mines at the mouse position on a timer: update only advances the countdown, shootBullets
 * calls fireBullet, and fireBullet takes a Mine from game.mineBullets, places it and records the
 * player's ammo state on it.
 */
using UnityEngine;

public class MineSpawner : Weapon {

    public void Construct() {
        Construct(Weapon.MINES, 0.1f, player.grenadesLevel);
        setShootingSpeed(0.55f);
        tag = Weapon.MINES;
        ammoConsumeSpeed = 0f;
    }

    /// <summary>
    /// No input is checked here. Each time shootingTimer reaches shootingSpeed, shoot is called and
    /// the timer restarts at 0, so any overshoot past the interval is dropped.
    /// </summary>
    public override void countDownShooting() {
        shootingTimer += timeElapsed;
        if (shootingTimer >= shootingSpeed) {
            shoot();
            shootingTimer = 0f;
        }
    }

    public override void update() {
        countDownShooting();
    }

    override protected Bullet fireBullet(float direction = 0, Point offset = null, float damageMulti = 1f) {
        Mine bullet = game.mineBullets.recycleFromThis();
        if (!bullet._constructed) {
            bullet.Construct();
        }
        bullet.reset();
        bullet.weapon = this;

        bullet._x = FlxG.mouse.x;
        bullet._y = FlxG.mouse.y;

        // Super and spread flags are copied when the mine is placed; later ammo changes don't
        // affect it.
        bullet.isSuper = player.superAmmo > 0;
        bullet.isSpread = player.spreadAmmo > 0;

        SoundManager.playSound(SFX.SndMineSet, 14f, 0f, false, false, false, false);
        
        return bullet;
    }

    public override void shootBullets() {
        fireBullet();
    }

    override protected void playBulletSound() {
    }
}
