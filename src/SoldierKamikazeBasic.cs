/*
 * Kamikaze soldier that steers at the player, or at targetPoint when one is set, with a speed
 * chosen by level flags. In hard mode, or in survival levels where kamikazes release bullets, it
 * also joins a volley clock shared by all instances through the static shootTimer and shootCount.
 * Each soldier advances that clock by its share of elapsed time. When the clock passes 1.2, a
 * volley of shootCount shots is split among whichever soldiers pass the player's shot check.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoldierKamikazeBasic : SoldierBase
{
	public bool runIntoPlayer = true;
	protected float FOLLOW_DISTANCE = 400;
	protected float RUNAWAY_DISTANCE = 250;
	
	protected int shootNumberOfBullets = 1;
	
	protected static Point bulletPos = new Point(0, 0);
	protected static Point bulletOff = new Point(0, 0);
	/// <summary>
	/// Static, so every kamikaze shares one clock; the negative values set after a volley act as
	/// the cooldown.
	/// </summary>
	public static float shootTimer = 0;
	public bool runningAway;
	protected int shootCounter;
	
	protected static ChanceStruct<int> numberOfBulletsChance = new ChanceStruct<int>(new List<int>(new int[]{1, 1, 1, 2, 2, 3}), true);
	protected static int shootCount = 0;
	#region LIFECYCLE
	public void Construct()
	{
		base.Construct();
		loadGraphic(Data.instance.SpriteEnemySoldierKamikazeDoesntShoot, false, false, 0, 0);
		loadShadowSprite(Data.instance.SpriteSoldier1Shadow);
		
		movementLogic = FlxNew.Create<SoldierDirMoveLogic>(false);
		(movementLogic as SoldierDirMoveLogic).Construct();
		difficulty = 0;
	}
	
	public override void kill()
	{
		if (level.kamikazeSoldiersReleaseBullets)
		{
			if (deathType != Tags.PROPELER)
			{
			}
		}
		base.kill();
	}
	#endregion
	
	public override void reset()
	{
		base.reset();
		runIntoPlayer = true;
		targetPoint = null;
		velocity.x = velocity.y = 0;
		// Facing and movement direction both start on the player, so the first frame needs no
		// turning.
		angle = angleTowards(player._x, player._y);
		dir = angleTowards(player._x, player._y);
		movingAlgorithm = followAndRunFromPlayer;
		timePassedSinceSpawn = 0;
	}
	
	protected float timePassedSinceSpawn;
	protected void followAndRunFromPlayer()
	{
		// The checks run in order, so the fast-level speed of 110 wins even when bullet release
		// also set 30.
		speed = 70;
		if (level.kamikazeSoldiersReleaseBullets)
		{
			speed = 30;
		}
		if (level.fastKamikazeSoldiers)
		{
			speed = 110;
		}
		float turnSpeed = 300;
		float tX = player._x;
		float tY = player._y;
		// A set targetPoint replaces the player as the steering target.
		if (targetPoint != null)
		{
			tX = targetPoint.x;
			tY = targetPoint.y;
		}
		float distanceToPlayer = distanceTo(tX, tY);
		bool canIRun = true;
		int offset = 50;
		if (_x < offset || _x > 580 - offset || _y < offset || _y > 580 - offset)
		{
			canIRun = false;
		}
		timePassedSinceSpawn += timeElapsed;
		bool notLetMeRunYet = timePassedSinceSpawn > 2 && game.soldiers.countLiving() < 6;
			// Steps dir toward the bearing to the target using turnSpeed, then moves along dir at
			// the chosen speed.
			dir = rotateTowardAngle(dir, angleTowards(tX, tY), turnSpeed);
			setVelocity(speed, dir);
		
		// Within 20 units of a targetPoint the soldier halts but keeps its heading.
		if (targetPoint != null && distanceTo(tX, tY) < 20)
		{
			setVelocity(0, getDirection());
			
		}
	}
	
	public override void update()
	{
		// Steering stops once the shared clock reaches 0.7, so soldiers hold course during the
		// lead-up to a volley.
		if (runIntoPlayer && shootTimer < 0.7f)
		{
			followAndRunFromPlayer();
		}
		runningAway = false;
		if (Level.isHardMode || (level.isSurvival && level.kamikazeSoldiersReleaseBullets))
		{
			int subjects = game.allSoldiersCount;
			if (runningAway)
			{
				subjects = 0;
			}
			// Each of N soldiers adds 1/N of the scaled frame time, so the shared clock moves at
			// about shootSpeedMulti per second whatever the count; with 4 soldiers, multiplier 1
			// and a 0.1 s frame, each adds 0.025, for 0.1 in total.
			shootTimer += level.shootSpeedMulti * timeElapsed / subjects;
			if (shootTimer > 1.2f)
			{
				// The reset lands between -2.2 and -1.6, so at multiplier 1 volleys come every 2.8
				// to 3.4 seconds.
				shootTimer = -(1.6f + UMath.random() * 0.6f);
				shootNumberOfBullets = 1;
				shootCount = subjects;
				shootSFXFlag = true;
			}
			if (shootCount > 0 && player.CheckCanIShootAtPlayer(this, 150))
			{
				shootCount--;
				shootBullet();
				playShootSound();
			}
			
			if (shootTimer > 0.7f)
			{
				// Past 0.7 a push against the current heading, scaled by speed, brakes the soldier
				// while it aims.
				motion_add(totalVelocity() * 5 * timeElapsed, getDirection() + 180);
			}
		}
		base.update();

	}
	
	protected void shootBullet()
	{
		var bullet = game.soldierBullets.recycleFromThis(0) as SoldierBullet;
		if (!bullet._constructed)
			bullet.Construct();
		bullet.reset();
		bulletPos.setTo(_x, _y, 0, 0);
		bullet.setPositionRelativeToParent(bulletPos, 0, bulletOff, this);
		// Aim is randomised within ±15 degrees of the bearing to the player.
		bullet.direction = angleTowardsPlayer() - 15 + UMath.random() * 30;
		bullet.setVelocity(bullet.speed, bullet.direction);
	}
	
	public override void draw()
	{
		// The sprite faces the player whatever direction it is moving.
		angle = angleTowards(player._x, player._y);
		
		base.draw();
	}
}
