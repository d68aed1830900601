/*
 * Creates the armored boss zeppelin by running the full ZepelinBig setup, then replacing its
 * sprite, shadow, damaged overlay and death name and marking it armored. The static group stays
 * null until CreateGroup runs.
 */
using UnityEngine;

public class ZepelinBigArmored : ZepelinBig {

	public static FlxTypedGroupZepelinBigArmored group;

	public void Construct() {
		base.Construct();
		this.isBoss = true;
		this.loadGraphic(Data.instance.SpriteEnemyZepelinBoss3Armored);
		this.loadShadowSprite(Data.instance.SpriteEnemyZepelinBoss3ArmoredShadow);
		this.damageOverlay = FlxNew.Create<FlxSprite>(false);
		this.damageOverlay.Construct(0f, 0f, Data.instance.SpriteEnemyZepelinBoss3ArmoredDamaged);
		this.deathName = "ARMORED ZEPPELIN BOSS";
		this.isArmored = true;
	}

	public static void CreateGroup() {
		group = FlxNew.Create<FlxTypedGroupZepelinBigArmored>(false);
		group.Construct();
	}
}

public class FlxTypedGroupZepelinBigArmored : FlxTypedGroup<ZepelinBigArmored> {
}
