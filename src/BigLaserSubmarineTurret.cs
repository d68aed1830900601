/*
 * Same guided-burst turret as LaserSubmarineTurret, drawn with the large boss turret sprite and
 * its damaged overlay pivoted at x 23. Bullets come from game.guidedBullets exactly as in the base
 * class.
 */
using UnityEngine;
using Rewired;
using DG.Tweening;
public class BigLaserSubmarineTurret : LaserSubmarineTurret
{
          public void Construct(LaserSubmarine tankParent = null)
          {
             base.Construct(tankParent);
             loadGraphic(Data.instance.SpriteEnemyLaserSubmarineBoss2Turret[0], false, false, 0, 0);
             originX = 23;
             // Each Construct builds a new overlay in place of the one base.Construct set, so the
             // damaged frame fits the boss sprite.
             damageOverlayCache = FlxNew.Create<FlxSprite>(false);
             damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyLaserSubmarineBoss2TurretDamaged, false);
             damageOverlayCache.originX = originX;
             damageOverlay = damageOverlayCache;
          }

        protected override GuidedBullet spawnBullet()
        {
            GuidedBullet bullet = game.guidedBullets.recycleFromThis(0);
            if (bullet._constructed == false)
            {
                bullet.Construct();
            }
            bullet.reset();
            return bullet;
        }
}
