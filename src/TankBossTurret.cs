/*
 * Turret for the tank boss that fires one of two volleys of TankBossBullet1 bullets. A
 * ChanceStruct over {0, 1} picks each shot: 0 fires a ring of eight bullets that all travel in the
 * firing direction, and 1 fires a five-bullet wedge around a jittered aim at the player. update
 * only advances the firing countdown. draw pins the turret to its parent at (28, 16) and adds the
 * damaged overlay while the tank's flag is set.
 */
using System.Collections.Generic;
using UnityEngine;
using Rewired;
using DG.Tweening;
public class TankBossTurret : Weapon
{
        /// <summary>
        /// Static scratch Points shared by every instance; each shot overwrites them before passing
        /// them to the bullets.
        /// </summary>
        private static Point bulletPos = new Point(0, 0, 0, 0);
        private static Point bulletOffset = new Point(0, 0, 0, 0);
        protected static Point pos = new Point(0, 0, 0, 0);
        protected static Point off = new Point(39, 0, 0, 0);
        protected static Point bullPos = new Point(0, 0, 0, 0);

        protected static Point pos2 = new Point(0, 0, 0, 0);
        protected static Point off2 = new Point(28, 16, 0, 0);
        /// <summary>
        /// tankParent may be null here but must be set before draw, which reads its damage flag.
        /// </summary>
        public void Construct(BossTank tankParent = null)
        {
            Construct("tankturret", 1, 0);
            loadGraphic(Data.instance.SpriteEnemyTankBoss1Turret, false, false, 0, 0);
            shootingSpeed = 1;
            parentOffset = new Point(0, 0, 0, 0);
            originX = 12;
            this.tankParent = tankParent;
            if (damageOverlayCache == null)
            {
                damageOverlayCache = FlxNew.Create<FlxSprite>(false);
                damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyTankBoss1TurretDamaged, false);
                damageOverlayCache.originX = originX;
            }
            damageOverlay = damageOverlayCache;
        }

        public BossTank tankParent;
        protected FlxSprite damageOverlayCache;
        protected FlxSprite damageOverlay;
        public Point parentOffset;
        private ChanceStruct<int> shootType;

        /// <summary>
        /// The shot-type picker is built once per object in the constructor, before Construct runs.
        /// </summary>
        public TankBossTurret()
        {
            shootType = new ChanceStruct<int>(new List<int> { 0, 1 }, true);
        }

        protected override Bullet fireBullet(float direction = 0, Point offset = null, float damageMulti = 1)
        {
            int circleIndex = 0;
            int spreadIndex = 0;
            int shot = shootType.getRndElement(true, false);
            if (shot == 0)
            {
                FlxG.camera.shake(0.008f, 0.3f, null, true, 0);
                SFX.BasicTankFiresBullet();
                // Ring shot: 360f / 8 gives 45-degree steps, so spreads are 0, 45, up to 315. The
                // float literal keeps the division from truncating.
                int count = 8;
                while (circleIndex < count)
                {
                    TankBossBullet1 circleBullet = TankBossBullet1.group.recycleFromThis(0);
                    if (circleBullet._constructed == false)
                    {
                        circleBullet.Construct();
                    }
                    circleBullet.reset();
                    int radius = 24;
                    float spread = circleIndex * (360f / count);
                    // Each ring bullet starts 12 pixels out along the turret angle plus 24 pixels
                    // along its spread angle. Index 2, for example, sits 24 pixels at 90 degrees
                    // from that point.
                    pos.x = _x + lengthdir_x(12, angle) + lengthdir_x(radius, spread);
                    pos.y = _y + lengthdir_y(12, angle) + lengthdir_y(radius, spread);
                    circleBullet.setPositionRelativeToParent(pos, angle, off, this);
                    // All ring bullets move at 180 along direction; their spread angle and ring
                    // flag are stored on each bullet.
                    circleBullet.setVelocity(180, direction);
                    circleBullet.spreadDirection = spread;
                    circleBullet.isCircleShot = true;
                    circleIndex++;
                }
            }
            else if (shot == 1)
            {
                FlxG.camera.shake(0.008f, 0.3f, null, true, 0);
                SFX.BasicTankFiresBullet();
                // Wedge shot: lateral offsets -16 to 16 along aim + 90, forward shifts 0, 8, 16,
                // 8, 0, and headings aim - 20 to aim + 20 in 10-degree steps, at speed 200.
                float aim = angleTowardsPlayer() + randomRange(15, -15);
                while (spreadIndex < 5)
                {
                    TankBossBullet1 spreadBullet = TankBossBullet1.group.recycleFromThis(0);
                    if (spreadBullet._constructed == false)
                    {
                        spreadBullet.Construct();
                    }
                    spreadBullet.reset();
                    bulletPos.setTo(_x + lengthdir_x(-16 + spreadIndex * 8, aim + 90), _y + lengthdir_y(-16 + spreadIndex * 8, aim + 90), 0, 0);
                    if (spreadIndex == 1 || spreadIndex == 3)
                    {
                        bulletPos.x = bulletPos.x + lengthdir_x(8, aim);
                        bulletPos.y = bulletPos.y + lengthdir_y(8, aim);
                    }
                    if (spreadIndex == 2)
                    {
                        bulletPos.x = bulletPos.x + lengthdir_x(16, aim);
                        bulletPos.y = bulletPos.y + lengthdir_y(16, aim);
                    }
                    spreadBullet.setPositionRelativeToParent(bulletPos, 0, bulletOffset, this);
                    spreadBullet.direction = aim + spreadIndex * 10 - 20;
                    spreadBullet.setVelocity(200, spreadBullet.direction);
                    spreadIndex++;
                }
            }
            // Returns null for both shot types.
            return null;
        }
        
        protected override void playBulletSound()
        {
        }

        public override void shootBullets()
        {
            // Passes the turret angle as direction, which only the ring shot reads.
            fireBullet(angle, null, 1);
        }
        
        public override void update()
        {
            // Skips base.update; only the firing countdown runs, and the position is set in draw.
            countDownShooting();
        }
        
        public override void draw()
        {
            // Mirrors the parent's visibility and alpha and attaches at (28, 16) in the parent's
            // rotated frame every frame.
            visible = parent.visible;
            alpha = parent.alpha;
            PH.attachToPart(this, parent, off2, parent.angle, pos2);
            this.x = pos2.x;
            this.y = pos2.y;
            base.draw();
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
