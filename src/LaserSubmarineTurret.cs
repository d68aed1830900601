/*
 * Turret for a LaserSubmarine that fires a burst of seven guided bullets chained nose to tail.
 * shootBullets arms the burst and resets its counters. update then spawns a bullet every 0.08
 * through the overridable spawnBullet, attaching each to the previous one while that one is alive
 * and undeflected. For 0.5 after shootBullets, update also slides the tracked bullets with the
 * submarine's movement. draw keeps the laser sprite aligned with the turret while it exists, and
 * adds the damage overlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rewired;
using DG.Tweening;

    public class LaserSubmarineTurret : Weapon
    {
          public void Construct(LaserSubmarine tankParent = null)
          {
             Construct("lasersubmarineturret", 1, 0);
             loadGraphic(Data.instance.SpriteLaserSubmarineCannon, false, false, 0, 0);
             // On every Construct the laser is created and registered in eBullets, then reset and
             // left hidden.
             laserBullet = FlxNew.Create<LaserSubmarineLaser>(false);
             laserBullet.Construct();
             eBullets.add(laserBullet);
             laserBullet.reset();
             laserBullet.exists = false;
             originX = 6;
             this.tankParent = tankParent;
             // The damaged overlay is built once and kept if Construct runs again on this object.
             if (damageOverlayCache == null)
             {
                 damageOverlayCache = FlxNew.Create<FlxSprite>(false);
                 damageOverlayCache.Construct(0, 0, Data.instance.SpriteLaserSubmarineTurretDamage, false);
                 damageOverlayCache.originX = originX;
             }
             damageOverlay = damageOverlayCache;
             bullets = new List<GuidedBullet>();
          }

        /// <summary>
        /// Bullets of the current burst. shootBullets and onDequip replace the list, so bullets
        /// from earlier bursts stop being steered.
        /// </summary>
        private List<GuidedBullet> bullets;
        public bool isShootingBullets;
        public LaserSubmarineLaser laserBullet;

        protected FlxSprite damageOverlay;
        protected FlxSprite damageOverlayCache;

        public LaserSubmarine tankParent;

        /// <summary>
        /// Counts down to the next burst bullet; shootCount ends the burst at 7, and timeSinceShot
        /// is the remaining steering window.
        /// </summary>
        private float shootTimer;
        private int shootCount;
        public GuidedBullet lastGuidedBullet;
        private float timeSinceShot;
        public float laserStartScaleMulti = 1;
        private Point bulletPos = new Point(0, 0, 0, 0);
        /// <summary>
        /// Offset (-30, 0) before rotation, applied in the frame of the bullet or turret a new
        /// bullet is placed from.
        /// </summary>
        private Point bulletOff = new Point(-20 - 10, 0, 0, 0);

        public override void shootBullets()
        {
            // Opens a 0.5 steering window and drops any chain left from a previous burst.
            this.timeSinceShot = 0.5f;
            this.lastGuidedBullet = null;
            // The laser is reset, scaled, placed on the turret and its sound hook called; it is
            // hidden again before returning.
            laserBullet.reset();
            laserBullet.scaleY *= laserStartScaleMulti;
            laserBullet.exists = true;
            this.isShootingBullets = true;
            pos.setTo(_x, _y, 0, 0);
            laserBullet.setPositionRelativeToParent(pos, angle, off, (FlxSprite)this);
            laserBullet.angle = angle;
            playBulletSound();
            laserBullet.exists = false;
            shootCount = 0;
            // With shootTimer at zero, the first burst bullet spawns on the next update.
            shootTimer = 0;
            bullets = new List<GuidedBullet>();
        }

        /// <summary>
        /// Stops the burst at once and forgets every bullet it was steering.
        /// </summary>
        public override void onDequip()
        {
            lastGuidedBullet = null;
            laserBullet.exists = false;
            this.isShootingBullets = false;
            shootCount = 0;
            shootTimer = 0;
            bullets = new List<GuidedBullet>();
        }

        public override void onPlayerShooting()
        {
        }

        /// <summary>
        /// Static scratch Points shared by all instances of this class and its subclasses. off
        /// places the laser 24 pixels from the turret pivot along its angle.
        /// </summary>
        protected static Point pos = new Point(0, 0, 0, 0);
        protected static Point off = new Point(24, 0, 0, 0);

        /// <summary>
        /// Subclasses override this to draw bullets from their own pools. A pooled bullet is
        /// constructed on first use and reset on every reuse.
        /// </summary>
        protected virtual GuidedBullet spawnBullet()
        {
            GuidedBullet bullet = game.guidedBullets.recycleFromThis(0);
            if (bullet._constructed == false)
            {
                bullet.Construct();
            }
            bullet.reset();
            return bullet;
        }

        public override void update()
        {
            base.update();
            if (this.isShootingBullets)
            {
                // Spawns are 0.08 apart, so the seventh bullet leaves about 0.48 after the first,
                // just inside the 0.5 steering window.
                shootTimer = shootTimer - timeElapsed;
                if (shootTimer <= 0)
                {
                    shootTimer = 0.08f;
                    if (lastGuidedBullet != null)
                    {
                      // A deflected or dead predecessor breaks the chain, so the next bullet
                      // starts again from the turret.
                      if (lastGuidedBullet.deflected || lastGuidedBullet.exists == false)
                      {
                        lastGuidedBullet = null;
                      }
                    }
                    GuidedBullet bullet = spawnBullet();
                    if (lastGuidedBullet != null)
                    {
                        bulletPos.setTo(lastGuidedBullet._x, lastGuidedBullet._y, 0, 0);
                        bullet.attachPositionTo(bulletPos, lastGuidedBullet.angle, bulletOff, lastGuidedBullet);
                    }
                    else
                    {
                        bulletPos.setTo(_x, _y, 0, 0);
                        // Unchained bullets are placed from the turret with rotation 0, so
                        // bulletOff is applied unrotated.
                        bullet.setPositionRelativeToParent(bulletPos, 0, bulletOff, this);
                    }
                    // Every bullet flies at 600 along the turret's current angle, not the
                    // predecessor's heading.
                    bullet.direction = angle;
                    bullet.setVelocity(600, bullet.direction);
                    bullet.angle = bullet.direction;
                    lastGuidedBullet = bullet;
                    shootCount++;
                    if (shootCount >= 7)
                    {
                      this.isShootingBullets = false;
                      lastGuidedBullet = null;
                    }
                    // guider marks ownership; the steering loop below skips any bullet whose
                    // guider has since changed.
                    bullet.guider = this;
                    bullets.Add(bullet);
                }
            }
            else
            {
              lastGuidedBullet = null;
            }
            timeSinceShot = timeSinceShot - timeElapsed;
            if (timeSinceShot > 0)
            {
                int i = 0;
                while (i < bullets.Count)
                {
                    GuidedBullet guided = bullets[i];
                    if (guided != null && guided.exists && guided.guider == this)
                    {
                        // A bullet moving horizontally (velocity.x beyond ±2) has its y pinned to
                        // the turret's y plus this frame's vertical submarine movement. Otherwise
                        // its x is pinned the same way, so the column slides with the submarine.
                        if (guided.velocity.x > 2 || guided.velocity.x < -2)
                        {
                            guided._y = this._y + tankParent.velocity.y * this.timeElapsed;
                        }
                        else
                        {
                            guided._x = this._x + tankParent.velocity.x * this.timeElapsed;
                        }
                    }
                    i++;
                }
            }
        }
        
        public override void draw()
        {
            // While the laser exists, it is re-placed from the turret's position and angle before
            // drawing.
            if (laserBullet.exists)
            {
                pos.setTo(_x, _y, 0, 0);
                laserBullet.setPositionRelativeToParent(pos, angle, off, (FlxSprite)this);
                laserBullet.angle = angle;
            }
            base.draw();
            // tankParent must be set, since its damage flag is read here.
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
            // Sets and returns a fixed volume of 0.8.
            shootSoundVolume = 0.8f;
            return shootSoundVolume;
        }
    }
