/*
 * Turret for a PoisonTank that shoots poison gas instead of bullets. shootBullets calls fireBullet
 * with the turret angle, which shakes the camera, plays a sound and launches three GasPoison
 * clouds from the shared pool. update only advances the firing countdown, and draw pins the turret
 * to its parent with a damaged overlay.
 */
using UnityEngine;
using Rewired;
using DG.Tweening;
public class PoisonTankTurret : Weapon
{
        /// <summary>
        /// Static scratch Points shared by every instance; pos2 and off2 attach the turret at (7,
        /// 10) on its parent.
        /// </summary>
        protected static Point pos = new Point(0, 0, 0, 0);
        protected static Point off = new Point(12, -1, 0, 0);
        protected static Point bullPos = new Point(0, 0, 0, 0);

        protected static Point pos2 = new Point(0, 0, 0, 0);
        protected static Point off2 = new Point(7, 10, 0, 0);

        public void Construct(PoisonTank tankParent = null)
        {
            Construct("tankturret", 1, 0);
            loadGraphic(Data.instance.SpritePoisonTankTurret, false, false, 0, 0);
            shootingSpeed = 1;
            parentOffset = new Point(0, 0, 0, 0);
            originX = 11;
            this.tankParent = tankParent;
            // A new overlay is made on each Construct, with no cache check.
            this.damageOverlay = FlxNew.Create<FlxSprite>(false);
            this.damageOverlay.Construct(0, 0, Data.instance.SpriteBasicTankTurretDamage, false);
            this.damageOverlay.originX = this.originX;
        }

        public PoisonTank tankParent;

        protected FlxSprite damageOverlayCache;
        protected FlxSprite damageOverlay;

        public Point parentOffset;

        protected override Bullet fireBullet(float direction = 0, Point offset = null, float damageMulti = 1)
        {
            FlxG.camera.shake(0.008f, 0.3f, null, true, 0);
            SFX.BasicTankFiresBullet();
            // All three clouds start at the turret centre with speed 700 along direction, so there
            // is no per-cloud spread in this loop.
            for (int i = 0; i < 3; i++)
            {
                GasPoison gas = game.poisonGases.recycleFromThis(0);
                // A pooled cloud is constructed only on first use and reset on every reuse.
                if (gas._constructed == false)
                {
                    gas.Construct();
                }
                gas.reset();
                gas._x = this._x;
                gas._y = this._y;
                gas.setVelocity(700, direction);
            }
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
            countDownShooting();
        }
        
        public override void draw()
        {
            // Mirrors the parent's visibility and alpha and re-attaches the turret each frame
            // before drawing.
            visible = parent.visible;
            alpha = parent.alpha;
            PH.attachToPart(this, parent, off2, parent.angle, pos2);
            this.x = pos2.x;
            this.y = pos2.y;
            base.draw();
            // tankParent must be set, since its damage flag decides whether the overlay is drawn.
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
