/*
 * Gives the big laser submarine turret its own sprite and a matching damaged overlay, after
 * running the base turret setup.
 */
using UnityEngine;

public class BigLaserSubmarineTurretTemplate : LaserSubmarineTurret {
	
	public void Construct(LaserSubmarine tankParent = null) {
		base.Construct(tankParent);

		this.loadGraphic(Data.instance.SpriteEnemyLaserSubmarineBoss2Turret[0]);
		this.originX = 9;

		//damageOverlay
		this.damageOverlayCache = FlxNew.Create<FlxSprite>(false);
		this.damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyLaserSubmarineBoss2TurretDamaged);
		// The overlay uses the same originX of 9 as the turret so both pivot around the same
		// point.
		this.damageOverlayCache.originX = 9;
		this.damageOverlay = (FlxSprite)damageOverlayCache;
	}
}
