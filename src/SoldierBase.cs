/*
 * The shared base for soldier enemies. Construct registers each soldier in game.allSoldiers and in
 * the soldier draw group, and sets low health scaled by level multipliers. Explosion, part, shake,
 * splash and spawn-marker effects are all disabled, and two blood splats appear on kill instead.
 * The first draw after a reset records the start point. MoveIfNotTooFarFromStart uses that point
 * as a 100-pixel leash and otherwise calls the subclass's movingAlgorithm. shootSFXFlag is static,
 * so a whole volley plays a single shooting sound.
 */
using System;
using System.Collections.Generic;

public class SoldierBase : Enemy
{
	/// <summary>
	/// Set when a volley opens and cleared by the first soldier that fires, which plays the sound
	/// once per volley.
	/// </summary>
	protected static bool shootSFXFlag = false;
	
	public Point targetPoint;
	public float dir;
	
	protected bool isStartPositionSet;

	public Action movingAlgorithm;
	
	private float normalMotionMultiplier = 0.8f;
	
	
	/// <summary>
	/// One of its four entries is true, so ammo drops are weighted toward no drop.
	/// </summary>
	protected static ChanceStruct<bool> spawnAmmoChance = new ChanceStruct<bool>(new List<bool> { true, false, false, false }, true);
	
	public void Construct()
	{
		// Set both before and after base.Construct, so the value is zero while the base runs and
		// stays zero afterward.
		enemySpawnMarkerTimerMulti = 0;
		base.Construct();
		
		enemySpawnMarkerTimerMulti = 0;
		
		game.allSoldiers.add(this);
		drawIndex = -1;
		
		killPoints = 0.25f;
		
		setStartHealth(0.5f);
		deathName = "SOLDIER";
		difficulty = 0f;
		damage = EXTRA_SMALL_DMG_20;
		damage = 0;
		
		maskScale = 0.8f;
		
		killValue = 0.1f;
		
		spawnDist =  0;
		
		isSoldier = true;
		
		game.enemiesDrawGroupSoldiers.add(this);
	}
	
	protected override void addScoreToPlayer()
	{
		level.addScore(level.calculateScore(killPoints), _x, _y, true, false, false);
	}
	
	protected void MoveIfNotTooFarFromStart()
	{
		int delta = 300;
		
		if (distanceTo(startX, startY) > 100)
		{
			dir = rotateTowardAngle(dir, angleTowards(startX, startY), delta);
			setVelocity(speed,dir);			
		}
		else
		{
			// movingAlgorithm must already be assigned, as the subclasses do in reset, before this
			// runs.
			movingAlgorithm();
		}
	
	}
	
	protected override void createExplosionSound()
	{
		SFX.SoldierEnemyDies();
	}
	
	protected void playShootSound()
	{
	if (SoldierBase.shootSFXFlag)
	{
		SoldierBase.shootSFXFlag = false;
		SFX.SoldiersShooting();
	}

	}

	
	public override void reset()
	{
		base.reset();
		// Clearing this makes the next draw record a fresh start point for the recycled soldier.
		isStartPositionSet = false;
		normalMotionMultiplier = motionMultiplier = 0.8f;
	}
	
	protected override void createExplosionEffect()
	{
	}
	protected override void explodeIntoParts()
	{
		
	}
	protected override void createShake()
	{
		
	}
	protected override void createWaterSplash(float size = 1)
	{
	}

	protected override void sendKillSignal()
	{
		level.enemyKilledSignal(this);
	}
	
	public override void setStartHealth(float amount)
	{
		// For example, 0.5 × healthMulti 2 × globalHealthMulti 1 gives 1 health.
		startHealth = health = amount * level.healthMulti * level.globalHealthMulti;
	}
	
	protected virtual void createBloodSplatExplosion()
	{
		float bloodSplatWidth = 6;
		
		for (int i = 0; i < 2; i++)
		{
			// Two splats are placed 6 pixels from the centre, at angles 0 and 180.
			SoldierBloodSplatEffect bloodSplat = SoldierBloodSplatEffect.Create( _x + lengthdir_x(bloodSplatWidth, i*180),  _y + lengthdir_y(bloodSplatWidth, i*180));
		}
		
	}
	
	public override void kill()
	{
		createBloodSplatExplosion();
		
		base.kill();
	}
	
	protected override void drawSpawnMarker()
	{
	}
	

	
	protected override void spawnAmmoManager()
	{
		if (level.disabledAmmoSpawning)
		{
			return;
		}
		
		if (spawnAmmoChance.getRndElement() == true)
		{
			float randomAngle = UMath.random() * 360;
			
			int boxCount = 1;
			float dropDistance = 10;
			
			for (int i = 0; i < boxCount; i++)
			{
				Ammo ammo = game.ammoBoxes.recycleFromThis();
				if (!ammo._constructed)
				{
					ammo.Construct();
				}
				ammo.reset();
				
				// With boxCount at 1, the angle step is 360 and the only box lands 10 pixels from
				// the soldier in a random direction.
				ammo.setPositionOfAmmo(_x + lengthdir_x(dropDistance, randomAngle + i * (360/boxCount)), _y + lengthdir_y(dropDistance, randomAngle + i * (360/boxCount)));
				
				dropDistance += UMath.random() * 5;
			}
		}
	}
	
	
	
	public override void onHit(FlxSprite _object)
	{
		if (_object.tag != Tags.PROPELER)
		{
			// Damage-over-time sources are raised to at least 1 per hit, with a cap of 10×. For
			// example, damage 0.5 gives multiply 2 and hurt 1, while damage 0.05 is capped at 10×
			// and gives hurt 0.5.
			if (_object.isReducingDamageOverTime)
			{
				float multiply = 1;
				
				float bulletHurt = _object.damage*timeElapsed;
				
				if (bulletHurt < 1 * timeElapsed)
				{
					multiply = 1 * timeElapsed / bulletHurt;
				}
				
				if (multiply > 10)
				{
					multiply = 10;
				}
				
				hurt(_object.damage*multiply);
			}
			else
			{
				// Any other non-propeller hit kills the soldier outright.
				kill();
			}
		}
		else
		{
			// Propeller hits deal four times their damage instead of killing outright.
			hurt(4*_object.damage);
		}
		
	}
		
	public override void draw()
	{
		if (!isStartPositionSet)
		{
			motionMultiplier = normalMotionMultiplier;
			
			startX = _x;
			startY = _y;
			
			float borderWidth = 0;
			
			// Both coordinates are clamped to the range 0 to FlxG.height, because borderWidth is
			// 0.
			if (startX < borderWidth)
			{
				startX = borderWidth;
			}
			
			if (startX > FlxG.height - borderWidth)
			{
				startX = FlxG.height - borderWidth;
			}
			
			if (startY < borderWidth)
			{
				startY = borderWidth;
			}
			
			if (startY > FlxG.height - borderWidth)
			{
				startY = FlxG.height - borderWidth;
			}
			
			
			isStartPositionSet = true;
		}
		
		base.draw();
	}
	
}
