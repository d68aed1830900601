/*
 * Fires the same guided burst as LaserSubmarineTurret, but draws the large boss turret sprite and
 * a damaged overlay, both pivoted at x 9. Its bullets come from the
 * GuidedBulletArmoredBossSubmarine pool rather than the shared game pool.
 */
using UnityEngine;
using Rewired;
using DG.Tweening;
public class BigLaserSubmarineArmoredTurret : LaserSubmarineTurret
{
          public void Construct(LaserSubmarine tankParent = null)
          {
             base.Construct(tankParent);
             loadGraphic(Data.instance.SpriteEnemyLaserSubmarineBoss2Turret[0], false, false, 0, 0);
             originX = 9;
             // A fresh overlay is built on each Construct. It replaces the one base.Construct
             // assigned, so the damaged frame matches this sprite.
             damageOverlayCache = FlxNew.Create<FlxSprite>(false);
             damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyLaserSubmarineBoss2ArmoredTurretDamaged, false);
             damageOverlayCache.originX = 9;
             damageOverlay = damageOverlayCache;
          }

        protected override GuidedBullet spawnBullet()
        {
            GuidedBulletArmoredBossSubmarine bullet = GuidedBulletArmoredBossSubmarine.group.recycleFromThis(0);
            if (bullet._constructed == false)
            {
                bullet.Construct();
            }
            bullet.reset();
            return bullet;
        }
}
