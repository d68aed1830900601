/*
 * Boss form of the laser submarine. Its iniSetup replaces the base setup with larger sprites, its
 * own turret and charge overlay, and boss stats. onHit saves the hitting sprite before passing on
 * the hit, and hurt uses it to cut explosion damage to a tenth. hurt also pays score for each
 * whole point of damage. The water zone and difficulty depend on level flags, both at setup and at
 * every reset.
 */
using UnityEngine;
using System.IO;

public class BigLaserSubmarine : LaserSubmarine
{
	public BigLaserSubmarine()
	{
	}

	float totalDamageReceived;
	
	FlxSprite hitBy;

	protected override void iniSetup()
	{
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
	
		isBoss = true;
		setStartHealth(120 * level.laserSubmarineHealthMulti);
		propelerDamageMulti = 0.25f;
		killPoints = 20;
		deathName = "SUBMARINE";
		partsScale = 1.2f;
		
		damage = SMALL_DAMAGE_30;
		isFlying = false;
		loadGraphic(Data.instance.SpriteEnemyLaserSubmarineBoss2);
		loadShadowSprite(Data.instance.SpriteEnemyLaserSubmarineBoss2Shadow);
		damageOverlay = FlxNew.Create<FlxSprite>();
		damageOverlay.Construct(0, 0, Data.instance.SpriteEnemyLaserSubmarineBoss2Damaged);
		
		laserTurret = FlxNew.Create<BigLaserSubmarineTurret>();
		(laserTurret as BigLaserSubmarineTurret).Construct(this);
		laserTurret.reset();
		laserTurret.onDequip();
		
		chargeOverlay = FlxNew.Create<ChargeOverlay>();
		chargeOverlay.Construct(Data.instance.SpriteEnemyLaserSubmarineBoss2Turret, 9);
		chargeOverlay.originX = laserTurret.originX;
		
		healthBar.offY = -80;
		
		laserSubmarineOffset = new Point(11.5f, 39);
		
		hasPriorityInWaterZones = true;
	}
	
	public override void kill()
	{
		base.kill();
		Achievements.SendAchievement(Achievements.ACHIEVEMENT_HAMMERHEAD);
	}
	
	protected override void releaseLaserSFX()
	{
		SFX.SubmammaReleasesLaser();
	}
	
	protected override void chargeLaserSFX()
	{
		SFX.SubmammaCharging();
	}
	
	protected override void drawAndPositionTurret()
	{
		LaserSubmarine.pos = PH.attachToPart(laserTurret, this, laserSubmarineOffset, angle, LaserSubmarine.pos);
		laserTurret.x = LaserSubmarine.pos.x;
		laserTurret.y = LaserSubmarine.pos.y;
	}
	
	/// <summary>
	/// The sprite saved by onHit marks the source: a 5-point explosion deals 0.5.
	/// </summary>
	public override void hurt(float amount)
	{
		if (hitBy != null && hitBy.tag == Tags.EXPLOSION)
		{
			amount *= 0.1f;
		}
		base.hurt(amount);
		
		// Only one score unit is paid per call, so extra damage carries over. A tally of 3.5 pays
		// once and leaves 2.5.
		totalDamageReceived += amount;
		if (totalDamageReceived > 1)
		{
			totalDamageReceived--;
			level.addScore(level.calculateScore(1), _x, _y + 50);
		}
	}
	
	public override void onHit(FlxSprite obj)
	{
		hitBy = obj;
		base.onHit(obj);
	}
	
	protected override void setPositionInsideWaterZone()
	{
		_x = waterZone._x;
		_y = waterZone._y;
	}
	
	public override void reset()
	{
		if (level.specifyZoneForBigLaserSubmarine)
		{
			specifiedWaterZone = 0;
			difficulty = 1.0f;
			
			// A zone index given by the level replaces zone 0, and -1 means none was given.
			if (level.specifiedZoneIndexForBigLaserSubmarine != -1)
			{
				specifiedWaterZone = level.specifiedZoneIndexForBigLaserSubmarine;
			}
		}
		else
		{
			specifiedWaterZone = -1;
			difficulty = 1.25f;
		}
	
		base.reset();
		
		// These are set after base.reset, so they replace whatever the base reset put in them.
		shootSpeedMulti = 1.5f;
		chargeSpeedMulti = 1.25f;
	}
	
	/// <summary>
	/// In hard mode the base movement is skipped. Speed only rises, by 230 per second, up to 1.15
	/// times maxSpeed.
	/// </summary>
	protected override void move()
	{
		if (!Level.isHardMode)
		{
			base.move();
			return;
		}
		
		float speedMulti = 1.15f;
	
		speed += speedMulti * 200 * timeElapsed;
		if (speed > maxSpeed * speedMulti)
		{
			speed = maxSpeed * speedMulti;
		}
	}
	
	
	public override void update()
	{
		base.update();
	}
}
