/*
 * Guided-burst turret from LaserSubmarineTurret with the armored sprite and a damaged overlay
 * pivoted at x 6. Its bullets come from the GuidedBulletArmoredSubmarine pool instead of
 * game.guidedBullets.
 */
using UnityEngine;
using Rewired;
using DG.Tweening;
    public class LaserSubmarineArmoredTurret : LaserSubmarineTurret
    {
          public void Construct(LaserSubmarine tankParent = null)
          {
             base.Construct(tankParent);
             loadGraphic(Data.instance.SpriteEnemyLaserSubmarineArmoredTurret[0], false, false, 0, 0);
             originX = 6;
             // A new overlay replaces the one base.Construct made, so the damaged frame matches
             // the armored sprite.
             damageOverlayCache = FlxNew.Create<FlxSprite>(false);
             damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyLaserSubmarineArmoredTurretDamaged, false);
             damageOverlayCache.originX = originX;
             damageOverlay = damageOverlayCache;
          }

        protected override GuidedBullet spawnBullet()
        {
            GuidedBulletArmoredSubmarine bullet = GuidedBulletArmoredSubmarine.group.recycleFromThis(0);
            if (bullet._constructed == false)
            {
                bullet.Construct();
            }
            bullet.reset();
            return bullet;
        }
    }
