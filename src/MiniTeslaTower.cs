/*
 * A chain of small ground towers joined by lightning. On its first update the head tower picks a
 * random side, a start point near it and a growth direction, then a chain length of 4 to 6 and a
 * spacing. Each tower fades in over a quarter second, spawns the next tower one step further along
 * spawnAngle, and links the pair through parentTeslaTower and connectedTeslaTower. While both
 * towers are on the surface, it stretches its lightning to the connected one. kill breaks both
 * links, and a tower whose links are gone removes itself, so the chain unravels.
 */
using UnityEngine;
using System.Runtime;
using System.Collections.Generic;

public class MiniTeslaTower : Enemy
{
	protected static int CONNECT_DISTANCE = 240;
	protected TeslaLightning lightning;

	public int targetSpawnedTowersCounter = 6;
	public MiniTeslaTower parentTeslaTower;
	public MiniTeslaTower connectedTeslaTower;
	public float canShootTimer;
	protected bool onSurface;
	protected float teleportingInTimer;
	protected bool didSpawnTower;
	public int spawnedTowersCounter;
	public float angleTowardsLastTower;
	protected static Point bulletPos = new Point(0, 0);
	protected static Point bulletOff = new Point(0, 0);
	protected bool canKill;
	public int angleDir = 1;
	public float spawnTeslaDist = 100;
	public float spawnAngle;
	public bool isFirst = true;
	protected bool setStartPosition;
	/// <summary>
	/// These ChanceStruct pools hold four spawn angles and four sides, plus an ammo pool in which
	/// one entry of four is true.
	/// </summary>
	public static ChanceStruct<int> spawnAngles;
	protected static ChanceStruct<int> sides;
	protected static ChanceStruct<bool> spawnAmmoChance;
	static MiniTeslaTower()
	{
		spawnAngles = new ChanceStruct<int>(new List<int> { 0, 90, 180, 270 }, true);
		sides = new ChanceStruct<int>(new List<int> { 0, 1, 2, 3 }, true);
		spawnAmmoChance = new ChanceStruct<bool>(new List<bool> { true, false, false, false }, true);
	}
	public void Construct()
	{
		base.Construct();
		explosionSize = 3;
		
		loadGraphic(Data.instance.SpriteTeslaDot);
		
		isFlying = false;
		
		damage = EXTRA_SMALL_DMG_20;
		
		difficulty = 0.1f;
		killPoints = 1 / 6f;
		setStartHealth(1);
		deathName = "TESLA TOWER";
		
		partsScale = 0.7f;
		partDamage = 0;

		lightning = FlxNew.Create< TeslaLightning >(false);
		lightning.Construct();
		eBullets.add(lightning);
		lightning.parent = this;
		lightning.exists = false;
		
		game.miniTeslaTowers.add(this);
		
		tag = "TESLA TOWER";
		killValue = 0.1f;
		
		pushPlayerOnHit = false;
		
		maskScale = 2;
	}
	
	protected override void explodeIntoParts()
	{
	}
	
	public override void reset()
	{
		base.reset();
		
		isFirst = true;
		
		parentTeslaTower = null;
		onSurface = false;
		teleportingInTimer = 0;
		immortal = true;
		connectedTeslaTower = null;
		canShootTimer = 0;
		
		didSpawnTower = false;
		spawnedTowersCounter = 0;
		
		angleTowardsLastTower = 0;
		{
			// angleDir is set to 1 or -1 with even odds.
			if (UMath.random() > 0.5f)
			{
				angleDir = 1;
			}
			else
			{
				angleDir = -1;
			}
		}
		canKill = false;
	}
	
	override public void onHit(FlxSprite _object)
	{
		
		if (_object.tag != Tags.PROPELER)
		{
			hurt(_object.damage);
		}
		else
		{
			hurt(_object.damage);
		}
	}
	
	override public void kill()
	{
		// Links are cleared from both ends, so neighbours stop drawing lightning to this tower or
		// waiting on it.
		if (connectedTeslaTower != null)
		{
			if (connectedTeslaTower.parentTeslaTower == this)
			{
				connectedTeslaTower.parentTeslaTower = null;
			}
			
			connectedTeslaTower = null;
		}
		if (parentTeslaTower != null)
		{
			parentTeslaTower.connectedTeslaTower = null;
			parentTeslaTower = null;
		}
		
		lightning.exists = false;
		base.kill();
	}
	
	override protected void sendKillSignal()
	{
		level.enemyKilledSignal(this);
	}
	
	protected void spawnOther()
	{
		if (!didSpawnTower)
		{
			didSpawnTower = true;
			
			// The counter is handed down the chain: the head goes from 0 to 1 and hands 1 to its
			// child, which makes 2, and so on. With a target of 4, the fourth tower reaches 4,
			// spawns nothing and only sets canKill, giving four towers in all.
			spawnedTowersCounter++;
			
			if (spawnedTowersCounter < targetSpawnedTowersCounter)
			{
				MiniTeslaTower teslaTower = level.spawnEnemy(typeof(MiniTeslaTower), true) as MiniTeslaTower;
				
				teslaTower.connectedTeslaTower = null;
				teslaTower.parentTeslaTower = null;
				
				teslaTower.parentTeslaTower = this;
				
				{
					
					teslaTower.spawnedTowersCounter = spawnedTowersCounter;
					teslaTower.spawnTeslaDist = spawnTeslaDist;
					teslaTower.spawnAngle = spawnAngle;
					teslaTower.targetSpawnedTowersCounter = targetSpawnedTowersCounter;
					
					// The child sits spawnTeslaDist further along spawnAngle and inherits the
					// spacing, angle and target so it can continue the line.
					teslaTower._x = _x + lengthdir_x(spawnTeslaDist, spawnAngle);
					teslaTower._y = _y + lengthdir_y(spawnTeslaDist, spawnAngle);
					
					teslaTower.isFirst = false;
					// Points from the child back toward this tower.
					teslaTower.angleTowardsLastTower = teslaTower.angleTowards(_x, _y);
				}
				
				connectedTeslaTower = null;
				connectedTeslaTower = teslaTower;
			}
			else
			{
				canKill = true;
			}
		}
	}
	
	override public void update()
	{
		// Only the head picks a start, because children have isFirst cleared when they are
		// spawned. setSpawnPosition clears setStartPosition, so a reused head picks a new start.
		if (isFirst && !setStartPosition)
		{
			setStartPosition = true;
			
			int value = sides.getRndElement(true);
			
			float _x = 0;
			float _y = 0;
			
			int growAwayFromSideDist = 40;
			
			int sideMargin = 80;
			
			int LEFT = 0;
			int RIGHT = 1;
			int UP = 2;
			int DOWN = 3;
			
			int spawnDir = 0;
			
			if (value == 0)
			{
				_x = sideMargin;
				// The start lies 80 in from the chosen edge, at 40, 280 or 540 along it. The chain
				// grows toward 280 from either end and takes a random way from the middle.
				_y = PH.choose(new List< int > { growAwayFromSideDist, 280, 580 - growAwayFromSideDist });
				
				if (_y < 280)
				{
					spawnDir = DOWN;
				}
				else if (_y > 280)
				{
					spawnDir = UP;
				}
				else
				{
					spawnDir = PH.choose(new List< int > { UP, DOWN });
				}
			}
			if (value == 1)
			{
				_x = 580 - sideMargin;
				
				_y = PH.choose(new List< int > { growAwayFromSideDist, 280, 580 - growAwayFromSideDist });
				
				if (_y < 280)
				{
					spawnDir = DOWN;
				}
				else if (_y > 280)
				{
					spawnDir = UP;
				}
				else
				{
					spawnDir = PH.choose(new List< int > { UP, DOWN });
				}
			}
			if (value == 2)
			{
				_y = sideMargin;
				_x = PH.choose(new List< int > { growAwayFromSideDist, 280, 580 - growAwayFromSideDist });
				
				if (_x < 280)
				{
					spawnDir = RIGHT;
				}
				else if (_x > 280)
				{
					spawnDir = LEFT;
				}
				else
				{
					spawnDir = PH.choose(new List< int > { LEFT, RIGHT });
				}
			}
			if (value == 3)
			{
				_y = 580 - sideMargin;
				_x = PH.choose(new List< int > { growAwayFromSideDist, 280, 580 - growAwayFromSideDist });
				
				if (_x < 280)
				{
					spawnDir = RIGHT;
				}
				else if (_x > 280)
				{
					spawnDir = LEFT;
				}
				else
				{
					spawnDir = PH.choose(new List< int > { LEFT, RIGHT });
				}
			}
			
			targetSpawnedTowersCounter = PH.choose(new List< int > { 4, 5, 6 });
			// Spacing uses integer division: 4 towers give 70, 5 give 56 and 6 give 46, so the
			// full chain spans 210, 224 or 230.
			spawnTeslaDist = 280/ targetSpawnedTowersCounter;
			
			this._x = _x;
			this._y = _y;
			
			spawnAngle = 0;
			
			if (spawnDir == LEFT)
			{
				spawnAngle = 180;
			}
			if (spawnDir == RIGHT)
			{
				spawnAngle = 0;
			}
			if (spawnDir == UP)
			{
				spawnAngle = 270;
			}
			if (spawnDir == DOWN)
			{
				spawnAngle = 90;
			}
		}
		
		if (onSurface)
		{
			
			// If the enemy limit is reached, didSpawnTower stays false and the spawn is retried on
			// later frames.
			if (!didSpawnTower && !level.isEnemyLimitReached(typeof(MiniTeslaTower)))
			{
				spawnOther();
			}
			
			// Lightning appears only once the connected tower has also finished teleporting in.
			// Having a connection also sets canKill, so this tower may later remove itself.
			if (connectedTeslaTower != null && connectedTeslaTower.exists && connectedTeslaTower.onSurface)
			{
				canKill = true;
				lightning.exists = true;
				
				bulletPos.setTo(_x, _y, 0, 0);
				lightning.setPositionRelativeToParent(bulletPos, angle, bulletOff, this);
				
				lightning.angle = angleTowards(connectedTeslaTower._x, connectedTeslaTower._y);
				
				// Stretches the bolt so its width matches the gap: a gap of 70 with a 35-wide
				// sprite gives scaleX 2.
				lightning.scaleX = distanceTo(connectedTeslaTower._x, connectedTeslaTower._y) / lightning.width;
				
			}
			else
			{
				lightning.exists = false;
			}
			
			// A tower removes itself once it has no lightning and either has no parent or its
			// parent has dropped it. The last tower in a line therefore stays until its parent's
			// kill clears the link.
			if (canKill && !lightning.exists)
			{
				if (parentTeslaTower == null || (parentTeslaTower != null && parentTeslaTower.connectedTeslaTower == null))
				{
					kill();
				}
			}
		}
		else
		{
			// At four units per second, the tower becomes solid and vulnerable after 0.25 seconds.
			teleportingInTimer += 4 * timeElapsed;
			
			if (teleportingInTimer >= 1)
			{
				alpha = 1;
				immortal = false;
				onSurface = true;
			}
		}
		
		base.update();
		
	}

	override protected void createShake()
	{
	}
	
	public override void draw()
	{
		base.draw();
		drawSpawnMarker();
	}
	
	protected override void setSpawnPosition()
	{
		// Parks the tower far off the playfield, and clearing setStartPosition makes a head tower
		// choose its real start on its next update.
		_x = -1000;
		_y = -1000;
		
		setStartPosition = false;
	}
	
	protected override void drawSpawnMarker()
	{
		if (!onSurface)
		{
		}
	}
	
	protected override void spawnAmmoManager()
	{
		
		// One pool entry in four is true; when it comes up, a single ammo box is placed 10 units
		// away at a random angle.
		if (spawnAmmoChance.getRndElement(true))
		{
			float ss = UMath.random() * 360;
			int n = 1;
			float dist = 10;
			for (int i=0; i<n; i++)
			{
				Ammo ammo = game.ammoBoxes.recycleFromThis() as Ammo;
				
				if (!ammo._constructed)
				{
					ammo.Construct();
				}
				
				ammo.reset();
				
				ammo.setPositionOfAmmo(_x + lengthdir_x(dist, ss + i * (360/n)), _y + lengthdir_y(dist, ss + i * (360/n)));
				
				dist += UMath.random() * 5;
			}
			
		}
	}

	override public void setStartHealth(float amount)
	{
		startHealth = health = amount * level.healthMulti * level.globalHealthMulti;
	}
	
	override protected void setStartMovement(float speed)
	{
		velocity.x = velocity.y = 0;
	}
	
	override protected void createExplosionSound()
	{
		// The second argument falls by 0.2 per living tower, with a floor of 0.5, so five living
		// towers give 1.8.
		SoundManager.playSound(PH.choose(SFX.explosionSounds), UMath.max(0.5f, 2.8f - game.miniTeslaTowers.countLiving() * 0.2f));
	}

}
