/// <summary>
/// Fires a burst of short-lived pellets in a cone. Level adds pellets, a wider cone and a faster
/// rate; spread ammo adds more pellets and widens the cone.
/// </summary>
public class Shotgun : Weapon {
    static protected Point pos = new Point();
    static protected Point off = new Point();

    public void Construct() {
        Construct("shotgun", 0.32f, player.shotgunLevel);
        tag = Weapon.SHOTGUN;
        weaponParent = player;
        // Every blast plays its own shot sound.
        shootSoundDelay = 0f;
    }

    override protected Bullet fireBullet(float direction = 0, Point offset = null, float damageMulti = 1f) {
        ShotgunBullet bullet = Game.shotgunBullets.recycleFromThis();
        if (!bullet._constructed) {
            bullet.Construct(this);
        }
        bullet.reset();
        bullet.weapon = this;
        pos.setTo(player._x, player._y);
        bullet.setPositionRelativeToParent(pos, direction, offset, player);
        // The pellet's scale is measured against this launch speed as it slows down.
        bullet.speed = randomRange(1500f, 2100f);
        bullet.setVelocity(bullet.speed, direction);
        bullet.angle = direction;
        bullet.exists = true;
        bullet.visible = true;
        bullet.animation.play(bullet.isSuper ? "1" : "0");
        bullet.damage = damageMulti * (player.spreadAmmo > 0 ? 0.45f : 0.6f);
        return bullet;
    }

    override public void shootBullets() {
        // Level 0 blasts every 0.32 s, level 3 every 0.23 s.
        setShootingSpeed(0.32f - 0.03f * weaponLevel);

        int pellets = 6 + 2 * weaponLevel;
        float halfCone = 12f + 3f * weaponLevel;
        if (player.spreadAmmo > 0) {
            pellets += 4;
            halfCone += 12f;
        }
        for (int i = 0; i < pellets; i++) {
            off.setTo(19, randomRange(-6f, 6f));
            fireBullet(player.angle + randomRange(-halfCone, halfCone), off, 1);
        }
    }

    override protected void playBulletSound() {
        SFX.PlayerShotgunShot();
    }
}
