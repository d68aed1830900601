/*
 * Armored boss tank. After the parent setup it adds a shield and a weak spot. Each draw puts the
 * weak spot on the turret at a fixed offset, so it turns with the turret.
 */
using UnityEngine;
using System.IO;

public class FlxTypedGroupBossTankArmored : FlxTypedGroup<BossTankArmored>
{
	public FlxTypedGroupBossTankArmored()
	{
	}
}

public class BossTankArmored : BossTank
{
	public static FlxTypedGroupBossTankArmored group;

	public BossTankArmored()
	{
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupBossTankArmored>();
		group.Construct(0);
	}


	protected static Point pos2 = new Point(0, 0);
	/// <summary>
	/// The weak spot's offset in the turret's frame, turned by the turret's angle.
	/// </summary>
	protected static Point off2 = new Point(-7, 17);

	protected override void iniSetup()
	{
	
		base.iniSetup();
		
		addShield();
		addWeakSpot();
	}
	
	public override void addShield()
	{
		shield = FlxNew.Create<FlxSprite>();
		shield.Construct();
		shield.loadGraphic(Data.instance.SpriteEnemyTankBoss1ArmoredShield);
	}
	
	public override void addWeakSpot()
	{
		weakSpot = FlxNew.Create<FlxSprite>();
		weakSpot.Construct();
		weakSpot.loadGraphic(Data.instance.SpriteEnemyTankBoss1ArmoredWeakSpot);
	}
	
	public override void draw()
	{
		base.draw();
		
		
		// pos2 is static and filled in place, so every instance shares it. It is read right after,
		// within this call.
		PH.attachToPart(weakSpot, weapon, off2, weapon.angle, pos2);
		
	
		weakSpot.x = pos2.x;
		weakSpot.y = pos2.y;
	
		weakSpot.draw();
	}
}
