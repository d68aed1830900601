/*
 * Turret for a LaserTank that fires a five-bullet spread. shootBullets calls fireBullet, which
 * shakes the camera, plays a sound and launches BulletSpreadShotTank bullets. They form a
 * forward-pointing wedge around a jittered aim at the player. update only advances the firing
 * countdown, and draw pins the turret to its parent and adds the damaged overlay.
 */
using UnityEngine;
using Rewired;
using DG.Tweening;
public class LaserTankTurret : Weapon
{

        /// <summary>
        /// tankParent may be null here but must be set before draw, which reads its damage flag.
        /// </summary>
        public void Construct(LaserTank tankParent = null)
        {
            Construct("tankturret", 1, 0);
            loadGraphic(Data.instance.SpriteLaserTankTurret, false, false, 0, 0);
            shootingSpeed = 1;
            parentOffset = new Point(0, 0, 0, 0);
            originX = 10;
            this.tankParent = tankParent;
            if (damageOverlayCache == null)
            {
                damageOverlayCache = FlxNew.Create<FlxSprite>(false);
                damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageTurretTankOrange, false);
                damageOverlayCache.originX = originX;
            }
            damageOverlay = damageOverlayCache;
        }

        protected FlxSprite damageOverlay;
        protected FlxSprite damageOverlayCache;

        public Point parentOffset;
        public TankLaser laserBullet;
        public LaserTank tankParent;
        
        /// <summary>
        /// Static scratch Points shared by every instance; pos2 and off2 attach the turret at (7,
        /// 10) on its parent.
        /// </summary>
        protected static Point pos = new Point(0, 0, 0, 0);
        protected static Point off = new Point(12, -1, 0, 0);
        protected static Point bullPos = new Point(0, 0, 0, 0);
        protected static Point laserpos = new Point(0, 0, 0, 0);
        protected static Point laseroff = new Point(0, 0, 0, 0);
        private static Point bulletPos = new Point(0, 0, 0, 0);
        private static Point bulletOffset = new Point(0, 0, 0, 0);

        protected static Point pos2 = new Point(0, 0, 0, 0);
        protected static Point off2 = new Point(7, 10, 0, 0);

        protected override Bullet fireBullet(float direction = 0, Point offset = null, float damageMulti = 1)
        {
            int i = 0;
            FlxG.camera.shake(0.008f, 0.3f, null, true, 0);
            SFX.BasicTankFiresBullet();
            // The aim is angleTowardsPlayer plus randomRange(15, -15).
            float aim = angleTowardsPlayer() + randomRange(15, -15);
            while (i < 5)
            {
                BulletSpreadShotTank bullet = BulletSpreadShotTank.group.recycleFromThis(0);
                if (bullet._constructed == false)
                {
                    bullet.Construct();
                }
                bullet.reset();
                // Bullet i sits -16 + i * 8 pixels across the aim line (along aim + 90), giving
                // -16, -8, 0, 8 and 16.
                bulletPos.setTo(_x + lengthdir_x(-16 + i * 8, aim + 90), _y + lengthdir_y(-16 + i * 8, aim + 90), 0, 0);
                // Forward shifts of 0, 8, 16, 8 and 0 push the middle bullets ahead into a wedge.
                // With aim 0, for example, bullet 2 starts at (_x + 16, _y).
                if (i == 1 || i == 3)
                {
                    bulletPos.x = bulletPos.x + lengthdir_x(8, aim);
                    bulletPos.y = bulletPos.y + lengthdir_y(8, aim);
                }
                if (i == 2)
                {
                    bulletPos.x = bulletPos.x + lengthdir_x(16, aim);
                    bulletPos.y = bulletPos.y + lengthdir_y(16, aim);
                }
                bullet.setPositionRelativeToParent(bulletPos, 0, bulletOffset, this);
                // Headings fan out as aim - 20, -10, 0, +10 and +20, each at speed 50.
                bullet.direction = aim + i * 10 - 20;
                bullet.setVelocity(50, bullet.direction);
                i++;
            }
            // Returns null, so callers get no single bullet back from the spread.
            return null;
        }
        
        protected override void playBulletSound()
        {
        }

        public override void shootBullets()
        {
            fireBullet(angle, null, 1);
        }
        
        public override void update()
        {
            // Skips base.update; only the firing countdown runs, and the position is set in draw.
            countDownShooting();
        }
        
        public override void onDequip()
        {
        }
        
        public override void draw()
        {
            // Mirrors the parent's visibility and alpha and attaches at (7, 10) in the parent's
            // rotated frame every frame.
            visible = parent.visible;
            alpha = parent.alpha;
            PH.attachToPart(this, parent, off2, parent.angle, pos2);
            this.x = pos2.x;
            this.y = pos2.y;
            base.draw();
            // The overlay copies the turret's position and angle and is drawn on top while the
            // tank's damage flag is set.
            if (tankParent.damageOverlayVisible)
            {
                damageOverlay.x = x;
                damageOverlay.y = y;
                damageOverlay.angle = angle;
                damageOverlay.update();
                damageOverlay.draw();
            }
        }
        
        public override void destroy()
        {
            base.destroy();
        }
}
