/*
 * A water enemy that surfaces at a random point in its water zone, patrols back and forth along
 * the zone's long axis, and fires missiles. reset hides it; goToSurface then waits a second and
 * fades it in. At half opacity it becomes vulnerable and starts moving at right angles to its
 * facing. On the surface it keeps fading in, accelerates toward a cap based on the zone size, and
 * reverses at the zone edges. It fires only when fully opaque and the player check passes.
 */
using UnityEngine;
using System.Runtime;
using System.Collections.Generic;

public class MissileSubmarine : EnemyOnWater
{
	
	protected float missileTimer;
	
	protected float maxSpeed = 240;
	
	protected MissileSubmarineTurret missileTurret;
	
	protected float spawnTimer;
	
	protected bool onSurface;
	
	
	protected FlxSprite damageOverlayCache;
	
	public MissileSubmarine()
	{
		
	}
	
	protected static Point pos = new Point(0, 0);
	protected static Point off = new Point(0, 0);
	public void Construct()
	{
		base.Construct();
		
		loadGraphic(Data.instance.SpriteLaserSubmarine);
		loadShadowSprite(Data.instance.SpriteSubmarineShadow);
		
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create< FlxSprite >(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteSubmarineDamage);
		}
		damageOverlay = damageOverlayCache;
		
		setStartHealth(5);
		killPoints = 2f;
		difficulty = 1;
		deathName = "MISSILE SUBMARINE";
		
		partsScale = 1.2f;
		
		damage = SMALL_DAMAGE_30;
		
		isFlying = false;
		
		missileTurret = FlxNew.Create< MissileSubmarineTurret >(false);
		missileTurret.Construct(this);
		missileTurret.reset();
		
		game.enemiesDrawGroupGroundUnits.add(this);
		
		
	}
	
	protected virtual MissileSubmarineMissile fireMissile()
	{
		int n = game.missileSubmarineMissiles.countLiving();

		// A missile is spawned while five or fewer are alive, so up to six can exist at once.
		if (n > 5)
		{
			return null;
		}

		MissileSubmarineMissile m = level.spawnEnemy(typeof(MissileSubmarineMissile), true) as MissileSubmarineMissile;
		
		PH.attachToPart(m, missileTurret, off, missileTurret.angle, pos);
		m.x = pos.x;
		m.y = pos.y;
		
		// Nudges the missile 4 units ahead along the axes the submarine is moving on.
		m.x += 4 * sign(velocity.x) * UMath.cos(angle * PH.DEG_TO_RAD);
		m.y += 4 * sign(velocity.y) * UMath.sin(angle * PH.DEG_TO_RAD);

		// Walks the missile one unit at a time toward the screen centre until it is on screen.
		float a = PH.angleTowards(FlxG.camera.scrollX + gameSize.x/2, FlxG.camera.scrollY + gameSize.y/2, m._x, m._y);
		while (!m.onScreen())
		{
			m._x += 1f * UMath.cos(a * PH.DEG_TO_RAD);
			m._y += 1f * UMath.sin(a * PH.DEG_TO_RAD);
		}
		
		return m;
	}
	
	override public void update()
	{
		base.update();
		
		if (onSurface)
		{
			
			if (alpha < 1)
		{
			alpha += timeElapsed;
		}
			
			move();
			
			if (equal(alpha, 1))
			{
				if (player.CheckCanIShootAtPlayer(this, 150))
				{
					
					missileTimer -= timeElapsed;
					
					if (missileTimer < 0)
					{
						// Sets the gap to the next shot, between 0.15 and 0.3 seconds.
						missileTimer = 0.3f*(0.5f + 0.5f*UMath.random());
						fireMissile();
					}
					
				}
				
					
				checkIsPlayerInLine();
            
				
			}
			
			keepInStage();
		}
		else
		{
			goToSurface();
		}
		
	}
	
	override public void reset()
	{
		base.reset();
		
		alpha = 0;
		immortal = true;
		velocity.x = 0;
		velocity.y = 0;
		onSurface = false;
		spawnTimer = 0;
		speed = 100;
		
		cs = 0;
		
		missileTimer = 0.3f*(0.5f + 0.5f*UMath.random());
		
		missileTurret.reset();
	}
	
	override public void kill()
	{
		base.kill();
	}
	
	protected void goToSurface()
	{
		spawnTimer += timeElapsed;
		if (spawnTimer > 1)
		{
			alpha += timeElapsed;
		}
		
		if (alpha >= 0.5f)
		{
			immortal = false;
			onSurface = true;

			speed = 100;
			// Turns 90 degrees either way from the facing, so a facing of 90 yields 180 or 0.
			direction = PH.normalizeAngle(angle + 90 - 180 * UMath.round(UMath.random()));
			// keepInStage only recognises exactly 0, 90, 180 and 270, so a normalised 360 must be
			// folded to 0.
			if (direction == 360)
			{
				direction = 0;
			}
			
			setVelocity(speed, direction);
		}
		
	}
	
	protected void move()
	{
		// Accelerates by 300 per second up to 1.5 times maxSpeed. A 400-wide zone gives maxSpeed
		// 200 and a cap of 300.
		speed += 300 * timeElapsed;
		if (speed > 1.5f*maxSpeed)
		{
			speed = 1.5f*maxSpeed;
		}
	}
	
	override public void keepInStage(float leftX = 0, float rightX = 0, float upY = 0, float downY = 0)
	{
		// On reaching the zone edge in its direction of travel, the submarine reverses; directions
		// other than the four axes are left unchanged.
		if (direction == 0)
		{
			if (_x + height / 2 >= waterZone.x + waterZone.width)
			{
				direction = 180;
			}
		}
		else if (direction == 180)
		{
			if (_x - height / 2 <= waterZone.x)
			{
				direction = 0;
			}
		}
		else if (direction == 90)
		{
			if (_y + height / 2 >= waterZone.y + waterZone.height)
			{
				direction = 270;
			}
		}
		else if (direction == 270)
		{
			if (_y - height / 2 <= waterZone.y)
			{
				direction = 90;
			}
		}
		
		setVelocity(speed, direction);
	}
	
	protected void checkIsPlayerInLine()
	{
		if (angle == 0 || angle == 180)
		{
			if (UMath.abs(_y - player._y) < 20)
			{
			}
		}
		else if (angle == 90 || angle == 270)
		{
			if (UMath.abs(_x - player._x) < 20)
			{
			}
		}
	}

	override protected void explodeIntoParts()
	{
	}
	
	override protected void setSpawnPosition()
	{
		base.setSpawnPosition();
		
		// The facing is set across the zone's long side, so the perpendicular patrol runs along
		// it. Which of the two facings is used depends on which side of the screen's centre line
		// the zone lies, and a square zone gets a random facing.
		if (waterZone.width > waterZone.height)
		{
			if (waterZone._y > FlxG.camera.scrollY + gameSize.y/2)
			{
				angle = 270;
			}
			else if (waterZone._y < FlxG.camera.scrollY + gameSize.y/2)
			{
				angle = 90;
			}
			else
			{
				angle = 90 + UMath.round(UMath.random()) * 180;
			}
		}
		else if (waterZone.height > waterZone.width)
		{
			if (waterZone._x > FlxG.camera.scrollX + gameSize.x/2)
			{
				angle = 180;
			}
			else if (waterZone._x < FlxG.camera.scrollX + gameSize.x/2)
			{
				angle = 0;
			}
			else
			{
				angle = 0 + UMath.round(UMath.random()) * 180;
			}
		}
		else
		{
			angle = PH.choose(new List< int > { 0, 90, 180, 270 });
		}
		
		x = waterZone.x + UMath.random() * (waterZone.width - height);
		y = waterZone.y + UMath.random() * (waterZone.height - height);
		
		// If the sprite is larger than the zone, it is aligned to the zone's edge instead of the
		// random spot.
		if (height > waterZone.height)
		{
			_y = waterZone._y;
		}
		if (height > waterZone.width)
		{
			_x = waterZone._x;
		}
		
		// Zone sizes from 100 to 400 map to top speeds from 50 to 200, clamped outside that range.
		maxSpeed = PH.scaleclamp(UMath.max(waterZone.width, waterZone.height), 100, 400, 50, 200);
		
		// The turret starts aligned with the hull.
		missileTurret.angle = angle;
	}
	
	override protected void drawSpawnMarker()
	{
		if (!onSurface)
		{
			spawnPoint._x = _x;
			spawnPoint._y = _y;
			
			spawnPoint.draw();
		}
	}
	
	override protected void setStartMovement(float speed)
	{
		velocity.x = velocity.y = 0;
	}

}
