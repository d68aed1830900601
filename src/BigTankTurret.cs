/*
 * Turret mounted on a BigTank that launches one homing NukeMissile per shot instead of bullets.
 * update only runs the Weapon firing countdown, and shootBullets spawns the missile through
 * fireNuke and plays its sound. draw re-pins the turret to its parent part every frame. While the
 * tank's damage flag is up, it also draws a damaged overlay at the turret's position and angle.
 */
using UnityEngine;
using Rewired;
using DG.Tweening;
public class BigTankTurret : Weapon
{

        /// <summary>
        /// tankParent defaults to null, but draw reads tankParent.damageOverlayVisible, so a parent
        /// must be supplied before the turret is drawn.
        /// </summary>
        public void Construct(BigTank tankParent = null)
        {
            Construct("tankturret", 1, 0);
            loadGraphic(Data.instance.SpriteBlastTankTurret, false, false, 0, 0);
            shootingSpeed = 1;
            parentOffset = new Point(0, 0, 0, 0);
            originX = 10;
            this.tankParent = tankParent;
            // The overlay sprite is created on the first Construct and reused if Construct runs
            // again on this object.
            if (damageOverlayCache == null)
            {
                damageOverlayCache = FlxNew.Create<FlxSprite>(false);
                damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageTurretTankOrange, false);
                damageOverlayCache.originX = originX;
            }
            damageOverlay = damageOverlayCache;
        }

        protected FlxSprite damageOverlay;
        public Point parentOffset;
        public BigTank tankParent;
        protected FlxSprite damageOverlayCache;

        /// <summary>
        /// These Points are static, so every BigTankTurret shares them as scratch buffers.
        /// </summary>
        protected static Point bigTankTurretPos = new Point(0, 0, 0, 0);
        protected static Point bigTankTurretPosOffset = new Point(12, -1, 0, 0);
        protected static Point bigTankBulletPos = new Point(0, 0, 0, 0);
        protected static Point zepelinMissilePos = new Point(0, 0, 0, 0);
        protected static Point pos = new Point(0, 0, 0, 0);
        protected static Point off = new Point(7, 10, 0, 0);

        /// <summary>
        /// The missile is attached at the turret plus offset, rotated by the turret angle. It is
        /// then nudged 4 pixels along that angle, with each axis scaled by the sign of the turret's
        /// velocity on that axis.
        /// </summary>
        protected NukeMissile fireNuke(float direction = 0, Point offset = null, float damageMulti = 1)
        {
            NukeMissile missile = level.spawnEnemy(typeof(NukeMissile), true) as NukeMissile;
            PH.attachToPart(missile, this, offset, angle, pos);
            missile.x = pos.x;
            missile.y = pos.y;
            missile.x = missile.x + 4 * sign(velocity.x) * UMath.cos(angle * PH.DEG_TO_RAD);
            missile.y = missile.y + 4 * sign(velocity.y) * UMath.sin(angle * PH.DEG_TO_RAD);
            // escapeAngle points from the missile toward (280, 280). If the spawn point is off
            // screen, the loop steps the missile one pixel at a time toward that point until
            // onScreen reports true.
            float escapeAngle = PH.angleTowards(280, 280, missile._x, missile._y);
            while (!missile.onScreen(null, 0, false))
            {
                missile._x = missile._x + 1 * UMath.cos(escapeAngle * PH.DEG_TO_RAD);
                missile._y = missile._y + 1 * UMath.sin(escapeAngle * PH.DEG_TO_RAD);
            }
            // Once visible it homes, starting with its sprite and travel direction both aimed at
            // the player's current position.
            missile.isHoming = true;
            missile.angle = PH.angleTowards(game.player._x, game.player._y, missile._x, missile._y);
            missile.direction = missile.angle;
            return missile;
        }

        protected override void playBulletSound()
        {
        }
        
        public override void shootBullets()
        {
            float direction = angleTowardsPlayer();
            Point offset = zepelinMissilePos;
            // The static zepelinMissilePos is set back to (7, 20) on every shot, and fireNuke
            // reads it as the spawn offset.
            offset.setTo(7, 20, 0, 0);
            fireNuke(direction, offset, 1);
            SFX.ShootMissilesZepelin();
        }
        
        public override void update()
        {
            // base.update is skipped, so only the firing countdown runs here; the turret's
            // position is set in draw instead.
            countDownShooting();
        }
        
        public override void draw()
        {
            // The turret mirrors its parent's visibility and alpha, then attaches at (7, 10) in
            // the parent's rotated frame so it follows the hull.
            visible = parent.visible;
            alpha = parent.alpha;
            PH.attachToPart(this, parent, off, parent.angle, pos);
            this.x = pos.x;
            this.y = pos.y;
            base.draw();
            // The overlay is drawn right after the turret, copying its position and angle, so it
            // sits on top.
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
