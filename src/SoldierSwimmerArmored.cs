/*
 * Armored swimmer that carries a shield sprite making it immune to bullets and fires from the
 * general soldier bullet pool instead of the swimmer pool. Its instances live in the static group
 * made by CreateGroup, which has to be called before that group is used.
 */
using UnityEngine;

public class SoldierSwimmerArmored : SoldierSwimmer
{
	public static FlxTypedGroupSoldierSwimmerArmored group;
	
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemySoldierSwimmer, false, false, 0, 0);
		loadShadowSprite(Data.instance.SpriteEnemySoldierSwimmerShadow);
	}
	
	public override void addShield()
	{
		shield = FlxNew.Create<FlxSprite>(false);
		shield.Construct(0, 0);
		shield.loadGraphic(Data.instance.SpriteArmoredSubmarineShield);
		immortalToBullets = true;
		// The shield is stretched to the body size plus 10 units on each axis.
		shield.scaleX = (width + 10) / shield.width;
		shield.scaleY = (height + 10) / shield.height;
	}
	
	protected override SoldierBullet spawnBullet()
	{
		var bullet = game.soldierBullets.recycleFromThis(0) as SoldierBullet;
		if (!bullet._constructed)
			bullet.Construct();
		return bullet;
	}
	
	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupSoldierSwimmerArmored>(false);
		group.Construct(0);
	}
}
