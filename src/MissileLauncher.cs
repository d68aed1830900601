/// <summary>
/// Launches homing missiles from the sides of the chopper: one per shot on alternating sides at
/// levels 0 and 1, a pair from level 2. Spread ammo adds an angled pair on every shot.
/// </summary>
public class MissileLauncher : Weapon {
    static protected Point pos = new Point();
    static protected Point off = new Point();
    protected bool shootAtLeftSide;

    public void Construct() {
        Construct("missilelauncher", 0.12f, player.missilesLevel);
        tag = Weapon.MISSILES;
        weaponParent = player;
        shootSoundDelay = 0f;
    }

    override protected Bullet fireBullet(float direction = 0, Point offset = null, float damageMulti = 1f) {
        Missile bullet = Game.missileBullets.recycleFromThis();
        if (!bullet._constructed) {
            bullet.Construct(this);
        }
        bullet.reset();
        bullet.weapon = this;
        pos.setTo(player._x, player._y);
        bullet.setPositionRelativeToParent(pos, direction, offset, player);
        bullet.setVelocity(bullet.speed, direction);
        bullet.direction = direction;
        bullet.angle = direction;
        // The homing cone is anchored to the launch direction.
        bullet.realStartAngle = direction;
        bullet.exists = true;
        bullet.visible = true;
        return bullet;
    }

    override public void shootBullets() {
        if (weaponLevel >= 2) {
            off.setTo(10, 12);
            fireBullet(player.angle, off, 1);
            off.setTo(10, -12);
            fireBullet(player.angle, off, 1);
        } else {
            off.setTo(10, shootAtLeftSide ? 12 : -12);
            fireBullet(player.angle, off, 1);
            shootAtLeftSide = !shootAtLeftSide;
        }

        if (player.spreadAmmo > 0) {
            off.setTo(10, 12);
            fireBullet(player.angle + 20, off, 1);
            off.setTo(10, -12);
            fireBullet(player.angle - 20, off, 1);
        }
    }

    override protected void playBulletSound() {
        SFX.PlayerMissilesShootingLoop();
    }
}
