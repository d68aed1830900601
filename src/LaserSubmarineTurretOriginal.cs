/*
 * Single-shot laser weapon for a LaserSubmarine. shootBullets resets the laser, applies
 * laserStartScaleMulti to its height and shows it at the turret pivot. draw keeps the laser
 * aligned with the turret while it exists, and onDequip hides it.
 */
using UnityEngine;
using Rewired;
using DG.Tweening;

    public class LaserSubmarineTurretOriginal : Weapon
    {
          public void Construct(LaserSubmarine tankParent = null)
          {
             Construct("lasersubmarineturret", 1, 0);
             loadGraphic(Data.instance.SpriteLaserSubmarineCannon, false, false, 0, 0);
             // The laser is created and registered in eBullets on each Construct, then reset and
             // hidden until fired.
             laserBullet = FlxNew.Create<LaserSubmarineLaser>(false);
             laserBullet.Construct();
             eBullets.add(laserBullet);
             laserBullet.reset();
             laserBullet.exists = false;
             originX = 6;
             this.tankParent = tankParent;
             // The overlay is built once and kept if Construct runs again on this object.
             if (damageOverlayCache == null)
             {
                 damageOverlayCache = FlxNew.Create<FlxSprite>(false);
                 damageOverlayCache.Construct(0, 0, Data.instance.SpriteLaserSubmarineTurretDamage, false);
                 damageOverlayCache.originX = originX;
             }
             damageOverlay = damageOverlayCache;
          }

        public LaserSubmarineLaser laserBullet;

        protected FlxSprite damageOverlay;
        protected FlxSprite damageOverlayCache;

        public LaserSubmarine tankParent;
        public float laserStartScaleMulti = 1;

        public override void shootBullets()
        {
            laserBullet.reset();
            // Scaling right after reset applies the multiplier to the reset height, so it does not
            // compound across shots.
            laserBullet.scaleY *= laserStartScaleMulti;
            laserBullet.exists = true;
            pos.setTo(_x, _y, 0, 0);
            laserBullet.setPositionRelativeToParent(pos, angle, off, (FlxSprite)this);
            laserBullet.angle = angle;
            playBulletSound();
        }

        public override void onDequip()
        {
            laserBullet.exists = false;
        }

        /// <summary>
        /// Static scratch Points shared by every instance. off is zero, so the laser sits exactly
        /// at the turret pivot.
        /// </summary>
        protected static Point pos = new Point(0, 0, 0, 0);
        protected static Point off = new Point(0, 0, 0, 0);

        public override void update()
        {
            base.update();
        }
        
        public override void draw()
        {
            // The laser is re-placed from the turret's current position and angle every frame, so
            // it rotates with the turret.
            if (laserBullet.exists)
            {
                pos.setTo(_x, _y, 0, 0);
                laserBullet.setPositionRelativeToParent(pos, angle, off, (FlxSprite)this);
                laserBullet.angle = angle;
            }
            base.draw();
            // tankParent must be set, since its damageOverlayVisible is read here.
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
        
        protected override void playBulletSound()
        {
        }

        protected override float getVolume()
        {
            // Fixed volume of 0.8.
            shootSoundVolume = 0.8f;
            return shootSoundVolume;
        }
    }
