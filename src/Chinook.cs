/*
 * Drives a flying enemy that circles the player at a set distance and fires bursts of five bullets
 * from a turret. `update` runs `move` before `shoot`, because `move` recomputes `rotSpeed` and
 * `shoot` turns the turret at twice that rate. `draw` pins the turret to an offset on the hull
 * through the shared static `pos` point. Fire rate drops as more members of `zepelinsAndChinooks`
 * are alive, and every five shots the enemy pauses.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Chinook : Enemy
{
	public Chinook() {}
	
	/// <summary>
	/// Built once and reused on later `Construct` calls of a recycled instance, so the damaged
	/// sprite is not loaded again.
	/// </summary>
	protected FlxSprite damageOverlayCache;
	protected FlxMover zepelinTurret;
	protected float rotSpeed;
	
	public void Construct()
	{
		base.Construct();
		
		explosionSize = 6;
		smokeSpawnCount = 5;
		enemySpawnMarkerTimerMulti = 1.0f;
		
		loadGraphic(Data.instance.SpriteEnemyChinook, false, false, 0, 0);
		loadShadowSprite(Data.instance.SpriteEnemyChinookShadow);
		
		if (damageOverlayCache == null) {
			damageOverlayCache = FlxNew.Create<FlxSprite>(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteEnemyChinookDamaged, false);
		}
		damageOverlay = damageOverlayCache;
		
		isFlying = true;
		
		killPoints = 2.0f;
		setStartHealth(16.0f);
		deathName = "WAR ZEPELIN";
		difficulty = 1.0f;
		damage = BIG_DAMAGE_50;
		partsScale = 1.0f;
		maskScale = 0.94f;
		spawnDist = 0.9f;
		
		zepelinTurret = FlxNew.Create<FlxMover>(false);
		zepelinTurret.Construct(0, 0);
		zepelinTurret.makeRect(32, 26);
		zepelinTurret.originX = 9;
		
		// Membership in `zepelinsAndChinooks` feeds the living count that `shoot` uses to slow the
		// fire rate.
		game.zepelinsAndChinooks.add(this);
		game.chinooks.add(this);
		game.enemiesDrawGroupFlyingUnits.add(this);
	}
	
	public override void draw()
	{
		base.draw();
		// The hull offset (27, 5) is turned by the hull angle, and `pos` is then read to place the
		// turret.
		PH.attachToPart(zepelinTurret, this, chinookOffset, angle, pos);
		zepelinTurret.x = (float)pos.x;
		zepelinTurret.y = (float)pos.y;
	}
	
	public override void update()
	{
		move();
		shoot();
		base.update();
	}
	
	protected static Point pos = new Point();
	protected static Point chinookOffset = new Point(27.0f, 5.0f);
	
	protected void shoot()
	{
		// The turret only tracks the player while the hull faces within 30 degrees of the player;
		// otherwise it swings back to the hull angle.
		if (UMath.abs(PH.getSmallerAngleDifference(angle, angleTowards((float)player._x, (float)player._y))) < 30)
		{
			zepelinTurret.angle = rotateTowardAngle(zepelinTurret.angle, angleTowards((float)player._x, (float)player._y), rotSpeed*2);
			if (onScreen(null, 40))
			{
				if (holdShootingTimer > 0)
				{
					holdShootingTimer -= timeElapsed;
					// Below half health (8 of 16), the hold drains six times as fast, so a 3
					// second pause lasts 0.5 seconds.
					if (health < startHealth*0.5f)
						holdShootingTimer -= 5*timeElapsed;
					return;
				}
				
				if (shootCounter > 0 || player.CheckCanIShootAtPlayer(this, 150))
				{
					// Gains 2.5 per second and fires above 1.2, about every 0.48 seconds. With 3
					// living, a timer of 1.21 becomes 0.01, then -0.39, and is clamped to -0.2.
					// The next shot then takes 1.4 / 2.5 = 0.56 seconds.
					shootTimer += 2.5f*timeElapsed;
					if (shootTimer > 1.2f)
					{
						shootTimer -= 1.2f;
						
						int chinooksActive = game.zepelinsAndChinooks.countLiving();
						shootTimer -= (chinooksActive-1)*0.2f;
						if (shootTimer < -0.2f)
							shootTimer = -0.2f;
						
						shootBullets();
						
						shootCounter++;
						// After five shots it pauses 3 seconds, or 6 when more than 50 soldier
						// bullets are alive.
						if (shootCounter >= 5)
						{
							shootCounter = 0;
							holdShootingTimer = 3;
							if (game.soldierBullets.countLiving() > 50)
								holdShootingTimer = 6;
						}
					}
				}
			}
		}
		else
		{
			zepelinTurret.angle = rotateTowardAngle(zepelinTurret.angle, angle, rotSpeed*2);
		}
	}
	
	protected void shootBullets()
	{
		float _angle = angle;
		float _directionShooting = angleTowardsPlayer() + randomRange(15, -15);
		
		for (int i = 0; i < 5; i++)
		{
			SoldierBullet bullet = (SoldierBullet)game.soldierBullets.recycleFromThis(0);
			if (!bullet._constructed)
				bullet.Construct();
			bullet.reset();
			
			int bulletSeperationDist = 16;
			
			// The side offsets are -16, -8, 0, 8 and 16 across the firing line. Bullets 1 and 3
			// are pushed 8 forward and bullet 2 is pushed 16, giving a forward-pointing wedge.
			bulletPos.setTo(_x + lengthdir_x(-bulletSeperationDist+i*(bulletSeperationDist/2), _directionShooting+90), _y + lengthdir_y(-bulletSeperationDist+i*(bulletSeperationDist/2), _directionShooting+90));
			
			if (i == 1 || i == 3)
			{
				bulletPos.x += lengthdir_x(bulletSeperationDist/2, _directionShooting);
				bulletPos.y += lengthdir_y(bulletSeperationDist/2, _directionShooting);
			}
			if (i == 2)
			{
				bulletPos.x += lengthdir_x(bulletSeperationDist, _directionShooting);
				bulletPos.y += lengthdir_y(bulletSeperationDist, _directionShooting);
			}
			
			bullet.setPositionRelativeToParent(bulletPos, 0, bulletOffset, this);
			// Headings fan out from -20 to +20 degrees in steps of 10 around a base aimed within
			// 15 degrees of the player.
			bullet.direction = _directionShooting + i*10-20;
			bullet.setVelocity(140, bullet.direction);
		}
	}
	
	protected static Point fireBulletPos = new Point();
	protected static Point bulletPos = new Point();
	protected static Point bulletOffset = new Point();
	protected int shootCounter = 0;
	protected float holdShootingTimer = 0;
	protected float shootTimer = 0;
	
	public override void reset()
	{
		base.reset();
		
		speed = 140;
		
		shootCounter = 0;
		holdShootingTimer = 0;
		
		velocity.setTo(0, 0);
		
		rotateAngle = rotateAngles.getRndElement(true, false);
		changeRotateAngleTimer = 4+UMath.random()*2;
		
		// Body and turret both start facing the player.
		zepelinTurret.angle = angle = angleTowards((float)player._x, (float)player._y);
	}
	
	protected float rotateAngle = 0;
	protected float changeRotateAngleTimer = 0;
	
	protected static ChanceStruct<int> rotateAngles = new ChanceStruct<int>(new List<int>{90, -90, 90, -90}, true);
	
	protected void move()
	{
		float toPlayerAngle = angleTowards((float)player._x, (float)player._y);
		
		changeRotateAngleTimer -= timeElapsed;
		// Every 4 to 6 seconds, the sideways thrust flips at random between +90 and -90, so the
		// orbit direction can change.
		if (changeRotateAngleTimer < 0)
		{
			changeRotateAngleTimer = 4+2*UMath.random();
			rotateAngle = rotateAngles.getRndElement(true, false);
		}
		
		motion_add(200*timeElapsed, toPlayerAngle+rotateAngle);
		
		float dist = distanceTo((float)player._x, (float)player._y);
		// Pushes away when closer than 350 and visible, and pulls in beyond 440. This keeps the
		// enemy roughly in a ring between those distances.
		if (dist < 350 && onScreen(null, 100))
		{
			motion_add(300*timeElapsed, toPlayerAngle+180);
		}
		else if (dist > 440)
		{
			motion_add(300*timeElapsed, toPlayerAngle);
		}
		
		if (!onScreen(null, 50))
		{
			motion_add(300*timeElapsed, toPlayerAngle);
		}
		
		float _faceAngleDif = UMath.abs(PH.getSmallerAngleDifference(angle, toPlayerAngle));
		// The turn rate grows with the facing error between the given bounds. The turret reuses it
		// in `shoot`.
		rotSpeed = scaleclamp(_faceAngleDif, 20, 180, 30, 200);
		angle = rotateTowardAngle(angle, toPlayerAngle, rotSpeed);
		
		limitVelocity(100);
	}
	
	public override void kill()
	{
		base.kill();
	}
	protected override void explodeIntoParts()
	{}
}
