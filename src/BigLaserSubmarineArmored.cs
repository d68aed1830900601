/*
 * Armored form of the big laser submarine. iniSetup repeats the parent's setup with the armored
 * turret, then builds a shield and two weak-spot sprites. reset builds a new shield each time.
 * draw sets both weak spots to the hull's position after the base draw, and shows the shield only
 * while the sub is on the surface.
 */
using UnityEngine;
using System.IO;

public class BigLaserSubmarineArmored : BigLaserSubmarine
{
	/// <summary>
	/// A shared typed group for this class, created by CreateGroup.
	/// </summary>
	public static FlxTypedGroupBigLaserSubmarineArmored group;

	public BigLaserSubmarineArmored()
	{
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupBigLaserSubmarineArmored>();
		group.Construct(0);
	}
	
	
	protected override void iniSetup()
	{
		isBoss = true;
		if (level.specifyZoneForBigLaserSubmarine)
		{
			specifiedWaterZone = 0;
			difficulty = 1.0f;
		}
		else
		{
			specifiedWaterZone = -1;
			difficulty = 2.0f;
		}
		setStartHealth(120 * level.laserSubmarineHealthMulti);
		propelerDamageMulti = 0.25f;
		killPoints = 30;
		deathName = "SUBMARINE";
		partsScale = 1.2f;
		
		damage = SMALL_DAMAGE_30;
		isFlying = false;
		loadGraphic(Data.instance.SpriteEnemyLaserSubmarineBoss2);
		loadShadowSprite(Data.instance.SpriteEnemyLaserSubmarineBoss2Shadow);
		damageOverlay = FlxNew.Create<FlxSprite>();
		damageOverlay.Construct(0, 0, Data.instance.SpriteEnemyLaserSubmarineBoss2Damaged);
		
		laserTurret = FlxNew.Create<BigLaserSubmarineArmoredTurret>();
		(laserTurret as BigLaserSubmarineArmoredTurret).Construct(this);
		laserTurret.reset();
		laserTurret.onDequip();
		
		chargeOverlay = FlxNew.Create<ChargeOverlay>();
		chargeOverlay.Construct(Data.instance.SpriteEnemyLaserSubmarineBoss2Turret, 9);
		chargeOverlay.originX = laserTurret.originX;
		
		healthBar.offY = -80;
		
		laserSubmarineOffset = new Point(11.5f, 39);
		
		addShield();
		addWeakSpot();
	}
	
	public override void reset()
	{
		base.reset();
		// This runs after base.reset, so each reset makes a new shield sprite.
		addShield();
	}
	
	protected override void drawAndPositionTurret()
	{
		// The turret is placed at laserSubmarineOffset, turned by the hull angle, through the
		// shared static LaserSubmarine.pos.
		LaserSubmarine.pos = PH.attachToPart(laserTurret, this, laserSubmarineOffset, angle, LaserSubmarine.pos);
		laserTurret.x = LaserSubmarine.pos.x;
		laserTurret.y = LaserSubmarine.pos.y;
	}
	
	private FlxSprite weakSpot2;
	
	public override void addShield()
	{
		shield = FlxNew.Create<FlxSprite>();
		shield.Construct();
		shield.loadGraphic(Data.instance.SpriteEnemyLaserSubmarineBoss2Shield);
	}
	
	public override void addWeakSpot()
	{
		weakSpot = FlxNew.Create<FlxSprite>();
		weakSpot.Construct();
		weakSpot.loadGraphic(Data.instance.SpriteEnemyLaserSubmarineBoss2WeakSpot);
		
		weakSpot2 = FlxNew.Create<FlxSprite>();
		weakSpot2.Construct();
		weakSpot2.loadGraphic(Data.instance.SpriteEnemyLaserSubmarineBoss2WeakSpot);
	}
	
	public override void draw()
	{
		base.draw();
		

		weakSpot2._x = _x;
		weakSpot2._y = _y;
		
		weakSpot._x = _x;
		weakSpot._y = _y;
				
		weakSpot.draw();
		weakSpot2.draw();
		
		// The shield's alpha is set here but the shield is not drawn in this method: it is 1 on
		// the surface and 0 below it.
		if (shield != null)
		{
			if (onSurface)
			{
				shield.alpha = 1;
			}
			else
			{
				shield.alpha = 0;
			}
		}
	}
}
