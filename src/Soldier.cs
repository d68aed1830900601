/*
 * A basic shooting soldier. Each update either brakes, when the shared shootTimer is above 0.7, or
 * lets MoveIfNotTooFarFromStart choose between leashing back to the start point and running
 * followAndRunFromPlayer. Firing is coordinated through static fields shared by every Soldier and
 * subclass: each instance advances shootTimer by its share of one per second. When the timer
 * passes 1.2, a volley of shootCount shots opens. Each soldier that the player check approves
 * takes one shot from that pool until it is empty.
 */
using System.Collections.Generic;

public class Soldier : SoldierBase
{
	public bool canShoot = true;
	
	public bool isRunner;
	private SoldierDirMoveLogic soldierMoveLogic;
	
	protected static Point bulletPos = new Point();
	protected static Point bulletOff = new Point();

	/// <summary>
	/// Static, so it is shared by every Soldier, SoldierArmored and SoldierDoesntShoot instance.
	/// </summary>
	public static float shootTimer = 0;
	
	protected float FOLLOW_DISTANCE = 400;
	protected float RUNAWAY_DISTANCE = 170;
	
	public bool runningAway;
	
	protected int shootNumberOfBullets = 1;
	protected int shootCounter;
	
	protected static ChanceStruct<int> numberOfBulletsChance = new ChanceStruct<int>(new List<int> { 1, 1, 1, 2, 2, 3 }, true);
	protected static int shootCount = 0;
	
	protected float timePassedSinceSpawn;
	
	public void Construct()
	{
		base.Construct();
		
		loadGraphic(Data.instance.SpriteEnemySoldierBasicShoots);
		
		loadShadowSprite(Data.instance.SpriteSoldier1Shadow);
		
		//move
		movementLogic = FlxNew.Create<SoldierDirMoveLogic>();
		(movementLogic as SoldierDirMoveLogic).Construct();
		soldierMoveLogic = movementLogic as SoldierDirMoveLogic;

		difficulty = 0;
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
		// Counts as inside the play area only when more than 10 pixels from each edge of the 0 to
		// 580 square.
		if (_x < borderDist || _x > 580 - borderDist || _y < borderDist || _y > 580 - borderDist)
		{
			isPlayerInTheSoft = false;
		}
		
		timePassedSinceSpawn += timeElapsed;
		// Once a soldier has lived more than 2 seconds and fewer than 6 soldiers are alive, it
		// flees and is removed when it goes off screen.
		bool removing = (timePassedSinceSpawn > 2) && (game.allSoldiers.countLiving() < 6);
		
		if (isRunner)
		{
			// A runner always flees and is always removed, whatever its distance or position.
			isPlayerInTheSoft = removing = true;
			RUNAWAY_DISTANCE = 2000;
		}
		
		// Because && binds tighter than ||, removing alone is enough to trigger fleeing.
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
		else
		{
			//follow
			movementLogic.moveObject();
		}
	}
	
	
	public override void update() 
	{
		if (shootTimer > 0.7f)
		{
			// Adds velocity opposite the current direction, scaled by 5 per second, so soldiers
			// slow down just before a volley fires.
			motion_add(totalVelocity() * 5 * timeElapsed, getDirection() + 180);
		}
		else
		{
			MoveIfNotTooFarFromStart();
		}
		
		runningAway = true;
				
		float dist = distanceTo(player._x, player._y);
		// With RUNAWAY_DISTANCE at 170, the threshold is -30.
		if (dist > RUNAWAY_DISTANCE - 200)
		{
			runningAway = false;
			int modifier = game.allSoldiersCount;
			if (runningAway)
			{
				modifier = 0;
			}
			// Each soldier adds 1/count of the rate, so all of them together advance the shared
			// timer by about shootSpeedMulti per second.
			shootTimer += 1 * level.shootSpeedMulti * timeElapsed / modifier;
			
			if (shootTimer > 1.2f)
			{
				// Resets the timer to between -1.6 and -2.2. At a multiplier of 1, the next volley
				// comes 2.8 to 3.4 seconds later and holds one shot per counted soldier.
				shootTimer = -(1.6f + UMath.random() * 0.6f);
				shootNumberOfBullets = 1;
				shootCount = modifier;
				SoldierBase.shootSFXFlag = true;
			}
		}
		
		if (shootCount > 0 && player.CheckCanIShootAtPlayer(this, 150) )
		{
			// The shot is used up even when canShoot is false, so non-shooting soldiers still take
			// shots from the volley.
			shootCount--;
			
			if (canShoot)
			{
				shootBullet();
				playShootSound();
			}
		}

		base.update();
	}

	protected virtual void shootBullet()
	{
		SoldierBullet bullet = game.soldierBullets.recycleFromThis();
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
		bullet.angle = bullet.direction;			
	}

	public override void draw()
	{
		// The sprite is turned to face the player on every frame before drawing.
		angle = angleTowards(player._x, player._y);
		base.draw();
	}
	
}
