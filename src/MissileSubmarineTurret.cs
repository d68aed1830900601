/*
 * Cannon for a MissileSubmarine whose shootBullets only calls playBulletSound, which is empty
 * here, so firing spawns nothing from this class. draw renders the cannon and, while the
 * submarine's damage flag is set, a damaged overlay matched to its position and angle.
 */
using UnityEngine;
using Rewired;
using DG.Tweening;
public class MissileSubmarineTurret : Weapon
{
          public void Construct(MissileSubmarine tankParent = null)
          {
             Construct("missilesubmarineturret", 1, 0);
             loadGraphic(Data.instance.SpriteMissileSubmarineTurret, false, false, 0, 0);
             originX = 7;
             this.tankParent = tankParent;
             // The overlay is created once and reused if Construct runs again on this object.
             if (damageOverlayCache == null)
             {
                 damageOverlayCache = FlxNew.Create<FlxSprite>(false);
                 damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageMissileSubmarineCannon, false);
                 damageOverlayCache.originX = originX;
             }
             damageOverlay = damageOverlayCache;
          }

        protected FlxSprite damageOverlay;
        protected FlxSprite damageOverlayCache;

        public MissileSubmarine tankParent;

        public override void shootBullets()
        {
            playBulletSound();
        }
        
        public override void update()
        {
            base.update();
        }
        
        public override void draw()
        {
            base.draw();
            // tankParent must be set before drawing, because its damage flag is read here.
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
