/*
 * A flying enemy that makes repeated passes across the arena at the player. Between passes it
 * waits briefly off screen, and it gets faster and turns harder each time. Each update runs the
 * base logic, then checkEnterExitScreen compares the on-screen test with wasOnScreen and runs
 * onScreenEnter or onScreenExit once per change. Then moveLogic either counts down the off-screen
 * wait or steers and accelerates. The pass counter, capped at 5, sets top speed, acceleration and
 * turn rate, and a trail made in Construct is drawn behind the body every frame.
 */
using UnityEngine;
using System.Runtime;

public class MIG : Enemy
{
	protected FlxSprite damageOverlayCache;
	protected AirplaneTrailEffectMIG trail;
	protected float trailOffsetX;
	protected float trailOffsetY;
	protected int timesPassedThroughsArena;
	protected bool wasOnScreen;
	protected float waitingOffScreenTimer;
	protected float startDirection;
	protected float accelerateSpeed;
	protected float spawnMissilesTimer;
	private float spawnGasTimer;

	protected float maxSpeed = 410;
	protected int STATE_WAITING = 0;
	protected int STATE_FLYING = 1;
	public MIG()
	{
	}

	/// <summary>
	/// The first MIG to run addTrail fills this in, and every later instance then shares that same
	/// offset.
	/// </summary>
	protected static Point trailOffset = null;
	protected static Point bulletPos = new Point(0, 0);
	protected static Point bulletOff = new Point(0, 0);
	protected static Point pos = new Point(0, 0);
	protected static Point MIGRocketOffsfet = new Point(0, 0);
	public void Construct()
	{
		base.Construct();
		
		loadGraphic(Data.instance.SpriteMIG);
		loadShadowSprite(Data.instance.SpriteMIGShadow);
		
		enemySpawnMarkerTimerMulti = 1;
		
		if (damageOverlayCache == null)
		{
			damageOverlayCache = FlxNew.Create< FlxSprite >(false);
			damageOverlayCache.Construct(0, 0, Data.instance.SpriteDamageAirplaneMIG);
		}
		damageOverlay = damageOverlayCache;
		
		isFlying = true;
		killPoints = 1f;
		setStartHealth(11);
		deathName = "MIG";
		
		difficulty = 1;
		damage = MEDIUM_DAMAGE_40;
		
		partsScale = 1.2f;
		
		partDamage = 1;
		
		scaleX = scaleY = 1;
		
		addTrail();
		
		game.enemiesDrawGroupFlyingUnits.add(this);
	}
	
	protected void addTrail()
	{
		trail = FlxNew.Create< AirplaneTrailEffectMIG >(false);
		trail.Construct();
		trail.reset();
		trail.parent = this;
		trail._x = _x;
		trail._y = _y;
		trail.angle = angle;
		trail.alphaMult = alpha;
		trail.lifeFadeSpeed = 20;
		
		trailOffsetX = -20;
		// Centres the trail vertically against the body's height.
		trailOffsetY = (height / 2) - (trail.height / 2);

		if (trailOffset == null) {
			trailOffset = new Point(trailOffsetX, trailOffsetY);
		}
	}
	
	override public void draw()
	{
		
		// pos receives the trail position from the rotated offset and is copied onto the trail, so
		// the trail follows the plane's angle.
		PH.attachToPart(trail, this, trailOffset, angle, pos);
		trail.x = pos.x;
		trail.y = pos.y;
		trail.angle = angle;
		trail.draw();
		
		base.draw();
	}
	
	override public void destroy()
	{
		if (trail != null)
		{
			trail.destroy();
		}
		trail = null;
		
		base.destroy();
	}
	
	override public void reset()
	{
		base.reset();
		trail.reset();
		timesPassedThroughsArena = 0;
		cs = STATE_FLYING;
		wasOnScreen = false;
		
		velocity.x = velocity.y = speed = 0f;
		
		immortal = true; //until it enters the screen for the first time
		
		setFlyingTowardsPlayer();
		
		enemyFormation = null;
		
		spawnMissilesTimer = 0;
	}
	
	override public void kill()
	{
		if (enemyFormation != null)
		{
			
			enemyFormation.enemyDestroyedSignal(this);
		}
		enemyFormation = null;
		
		base.kill();
	}
	
	protected void setFlyingTowardsPlayer()
	{
		cs = STATE_FLYING;
		
		// Top speed grows by 20 per pass and is capped at 480. Pass 0 gives 400 and a start speed
		// of 200, pass 3 gives 460, and passes 4 and 5 both give 480.
		maxSpeed = 400 + timesPassedThroughsArena * 20;
		if (maxSpeed > 480)
		{
			maxSpeed = 480;
		}
		
		speed = maxSpeed/2;
		
		setVelocity(speed, angleTowards(player._x, player._y));
		
		// startDirection keeps the heading from the start of the pass, and moveLogic steers toward
		// the player only while within 60 degrees of it.
		direction = angle =  startDirection = getDirection();
		
		// Acceleration grows by 100 per pass, from 400 on the first pass to 900 once the counter
		// reaches 5.
		accelerateSpeed = 400 + timesPassedThroughsArena * 100;
	}
	
	protected void onScreenEnter()
	{
		immortal = false;
		
		spawnMissilesTimer = 0;
		
		SFX.MIGEnteredScreen();
	}
	
	protected void onScreenExit()
	{
		cs = STATE_WAITING;
		// The plane waits half a second with zero velocity before moveLogic aims a new pass.
		waitingOffScreenTimer = 0.5f;
		immortal = true;
		velocity.x = velocity.y = 0;
		
		timesPassedThroughsArena++;
		// Capping at 5 also bounds the turn-rate scale in moveLogic, whose input range ends at 5.
		if (timesPassedThroughsArena > 5)
		{
			timesPassedThroughsArena = 5;
		}
		
		level.MIGpassed++;
	}
	
	protected void checkEnterExitScreen()
	{
		
		bool isOnSreen = onScreen(null, -100);
		
		// Only a change of state acts here, and since reset clears wasOnScreen, the first
		// on-screen frame always runs onScreenEnter.
		if (isOnSreen && !wasOnScreen)
		{
			onScreenEnter();
		}
		else if (!isOnSreen && wasOnScreen)
		{
			onScreenExit();
		}
		
		wasOnScreen = isOnSreen;
	}
	
	override public void onHit(FlxSprite _object)
	{
		
		if (_object.tag != Tags.PROPELER)
		{
			base.onHit(_object);
		}
		else
		{
			// Propeller hits skip the base handling and deal 40% damage, so a hit of 10 removes 4
			// health.
			hurt(_object.damage * 0.4f);
		}
	}
	
	protected void spawnMissiles()
	{
		spawnMissilesTimer += timeElapsed;
		
		if (spawnMissilesTimer > 0.5f)
		{
			// The large negative value keeps the timer below the 0.5 threshold until onScreenEnter
			// sets it back to 0.
			spawnMissilesTimer = -1000;
		}
	}
	public void moveLogic()
	{
		if (cs == STATE_WAITING)
		{
			waitingOffScreenTimer -=timeElapsed;
			if (waitingOffScreenTimer < 0)
			{
				setFlyingTowardsPlayer();
			}
		}
		else
		{
			// While flying off screen there is no steering or acceleration, so the plane keeps the
			// velocity it was given.
			if (onScreen())
			{
				spawnMissiles();
				
				
				// When closer than 260 and heading within the 60-degree zone toward the player,
				// the plane turns toward the opposite angle and veers away. Its turn rate scales
				// from 30 at pass 1 to 100 at pass 5.
				if (distanceTo(player._x, player._y) < 260
				&& PH.isAngleInZone(angle, angleTowards(player._x, player._y), 60))
				{
					direction = angle = rotateTowardAngle(direction, angleTowards(player._x, player._y) + 180, scaleclamp(timesPassedThroughsArena, 1, 5, 30, 100));
				}
				else
				{
					float angleToTurnTo = angleTowards(player._x, player._y);
					
					// Otherwise it homes on the player only while still within 60 degrees of the
					// pass's starting heading, so it cannot curl back and keeps crossing the
					// arena.
					if (UMath.abs(PH.getSmallerAngleDifference(direction, startDirection)) < 60)
					{
						direction = angle = rotateTowardAngle(direction, angleToTurnTo, scaleclamp(timesPassedThroughsArena, 1, 5, 30, 100));
					}
				}
				// Speed climbs by accelerateSpeed per second up to maxSpeed, then velocity is
				// rebuilt from the new direction.
				speed += accelerateSpeed * timeElapsed;
				if (speed > maxSpeed)
				{
					speed = maxSpeed;
				}
				setVelocity(speed, direction);
			}
		}
		
	}
	
	override public void update()
	{
		base.update();
		
		checkEnterExitScreen();
		
		moveLogic();
		
		
	}

}
