/*
 * An alien soldier that walks toward the player, stops to shoot, and keeps adding more aliens. Its
 * shootTimer, shootCount and regenTimer are static, so all aliens share them, apart from Soldier's
 * own. During the walking phase (shootTimer below 0.5), the shared regenTimer fills up. Each 0.08
 * it gains spawns a new alien 28 pixels toward the player from the current one. The shooting
 * scheme matches Soldier's but runs at half rate, and it fires TankBossBullet1 bullets, so that
 * group must exist first.
 */
using System.Collections.Generic;

public class SoldierAlien : SoldierBase
{
	public bool canShoot = true;
	
	public bool isRunner;
	private SoldierDirMoveLogic soldierMoveLogic;
	
	public static bool isAttackingAfterTriggered = false;
	
	protected static Point bulletPos = new Point();
	protected static Point bulletOff = new Point();

	public static float shootTimer = 0;
	
	protected float FOLLOW_DISTANCE = 400;
	protected float RUNAWAY_DISTANCE = 170;
	
	public bool runningAway;
	
	protected int shootNumberOfBullets = 1;
	protected int shootCounter;
	
	protected static ChanceStruct<int> numberOfBulletsChance = new ChanceStruct<int>(new List<int> { 1, 1, 1, 2, 2, 3 }, true);
	protected static int shootCount = 0;
	
	protected float timePassedSinceSpawn;
	
	private static float regenTimer;
	
	/// <summary>
	/// Set by CreateGroup.
	/// </summary>
	public static FlxTypedGroupSoldierAlien group;
	
	public void Construct()
	{
		base.Construct();
		
		loadGraphic(Data.instance.SpriteEnemySoldierAlien);
		
		loadShadowSprite(Data.instance.SpriteEnemySoldierAlienShadow);

		difficulty = 0;
		
		collideMulti = 1.5f;
		collidePushAdd = -0.25f;
		killPoints = 0.1f;
		
		isAlien = true;
	}
	
	
	public override void reset()
	{
		base.reset();
		
		targetPoint = null;
		
		velocity.x = velocity.y = 0;
		angle = angleTowards(player._x, player._y);
		dir = angleTowards(player._x, player._y);
		movingAlgorithm = followAndRunFromPlayer;
		
		canShoot = true;
		
		timePassedSinceSpawn = 0;
		
		isRunner = false;
		RUNAWAY_DISTANCE = 170;
		
		difficulty = 0;
	}
	
	protected void followAndRunFromPlayer()
	{
		speed = 70;
		
		if (isRunner)
		{
			speed = 50;
		}
		
		float delta = 300;
		
		float dist = distanceTo(player._x, player._y);
		bool isPlayerInTheSoft = true;
		int borderDist = 10;
		if (_x < borderDist || _x > 580 - borderDist || _y < borderDist || _y > 580 - borderDist)
		{
			isPlayerInTheSoft = false;
		}
		
		timePassedSinceSpawn += timeElapsed;
		// Same removal rule as Soldier: more than 2 seconds alive and fewer than 6 living
		// soldiers.
		bool removing = (timePassedSinceSpawn > 2) && (game.allSoldiers.countLiving() < 6);
		
		if (isRunner)
		{
			isPlayerInTheSoft = removing = true;
			RUNAWAY_DISTANCE = 2000;
		}
		
		// Unlike Soldier, there is no follow branch, so outside the flee case this method leaves
		// velocity unchanged.
		if (dist < RUNAWAY_DISTANCE && isPlayerInTheSoft && simpleOnScreen() || removing)
		{
			//dodge
			dir = rotateTowardAngle(dir, angleTowardsPlayer() + 180, delta);
			setVelocity(speed,dir);
			
			if (removing && !onScreen())
			{
				exists = false;
			}

		}
	}
	
	public override void update() 
	{
		
		int modifier = game.allSoldiersCount;
		if (runningAway)
		{
			modifier = 0;
		}
		
		if (shootTimer < 0.5f)
		{
			// Each alien adds 2/count per second. If all 4 counted soldiers are aliens, the shared
			// timer gains 2 per second, which means one spawn every 0.04 seconds of the walking
			// phase.
			regenTimer += 2 *timeElapsed / modifier;
		}
		
		if (regenTimer > 0.08f)
		{
			// Subtracting 0.08 instead of zeroing keeps any surplus, so a large frame can be
			// followed by further spawns.
			regenTimer -= 0.08f;
			
			Enemy newAlien = level.spawnEnemy(typeof(SoldierAlien), true);
			
			float alienSize = 28;
			newAlien._x = _x + lengthdir_x(alienSize, angleTowardsPlayer());
			newAlien._y = _y + lengthdir_y(alienSize, angleTowardsPlayer());
			// The new alien's start point is placed halfway between its own position and this
			// alien's start point.
			newAlien.startX = 0.5f * (newAlien._x + startX);
			newAlien.startY = 0.5f * (newAlien._y + startY);
		}
		
		if (shootTimer > 0.5f)
		{
			// While a volley is pending, the alien stands still and stops separating from its
			// neighbours.
			setVelocity(0, angle);
			separates = false;
		}
		else
		{
			if (Level.isHardMode)
			{
				// Walks toward the player at 80 in hard mode, otherwise at 20.
				setVelocity(80, angleTowardsPlayer());
			}
			else
			{
				setVelocity(20, angleTowardsPlayer());
			}
			separates = true;
		}
		
		float dist = distanceTo(player._x, player._y);
		if (dist > RUNAWAY_DISTANCE - 200)
		{
			runningAway = false;
			modifier = game.allSoldiersCount;
			if (runningAway)
			{
				modifier = 0;
			}
			// This runs at half of Soldier's rate. At a multiplier of 1, the climb from -1.6 to
			// 1.2 takes 5.6 seconds, and from -2.2 it takes 6.8 seconds.
			shootTimer += 0.5f * level.shootSpeedMulti * timeElapsed / modifier;
			if (shootTimer > 1.2f)
			{
				shootTimer =  -(1.6f + UMath.random() * 0.6f);
				shootNumberOfBullets = 1;
				shootCount = modifier;
				SoldierBase.shootSFXFlag = true;
			}
		}
		
		// As in Soldier, each approved alien uses up one shot from the shared volley count.
		if (shootCount > 0 && player.CheckCanIShootAtPlayer(this, 150) )
		{
			shootCount--;
			
			if (canShoot)
			{
				shootBullet();
				playShootSound();
			}
		}

		base.update();
	}

	public virtual void shootBullet()
	{
		TankBossBullet1 bullet = TankBossBullet1.group.recycleFromThis();
		if (!bullet._constructed)
		{
			bullet.Construct();
		}
		bullet.reset();
		
		bulletPos.setTo(_x, _y);
		
		bullet.setPositionRelativeToParent(bulletPos, 0, bulletOff, this);
		// The bullet is aimed at the player with a random spread of ±15 degrees.
		bullet.direction = angleTowardsPlayer() - 15 + UMath.random() * 30;			
		bullet.setVelocity(bullet.speed, bullet.direction);
	}
	
	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupSoldierAlien>();
		group.Construct();
	}
	
	public override void draw()
	{
		angle = angleTowards(player._x, player._y);
		base.draw();
	}
	
}
