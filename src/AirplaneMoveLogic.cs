/*
 * Steers an enemy plane that alternates between chasing the player and looping around a point near
 * it. init starts it following; after followLength seconds initCircling sets up a loop, and
 * circleAroundPoint rebuilds the loop and returns to following once turningTimer passes
 * turningLength. A propeller hit flagged on the Enemy starts a short avoiding run, after which
 * circling restarts. Off screen the plane heads toward the player with a sideways offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirplaneMoveLogic : MoveLogic  {

	public Enemy enemy;
	protected static int STATE_CIRCLING = 0;
	protected static int STATE_FOLLOWING = 1;
	protected static int STATE_TURNING = 2;
	protected static int STATE_AVOIDING = 3;
	protected float  startCirclingAngle;
	protected float  endCirclingAngle;
	protected float  currentCirclingAngle;
	protected float  circlingRadius;
	protected float  followingTimer = 0;
	protected float  turningTimer;
	public static ChanceStruct<int>  finalAngleDifference = new ChanceStruct<int>(new List<int>{90,135,180});
	public static ChanceStruct<int>  circlingDirections = new ChanceStruct<int>(new List<int>{1,-1,1,-1});
	protected float  avoidTimer;
	public bool wasHit = true;
	protected Point  circlingMiddle = new Point(0,0);
	protected float  circlingSpeed = 20;
	protected float  followLength = 2;
	protected float  turningLength = 1;
	protected int  circlingDir = 1;
	public AirplaneMoveLogic(){}
	static AirplaneMoveLogic()
	{
	}
	public void Construct()
	{
		base.Construct ();
	}
	public override void moveObject()
	{
		base.moveObject();
		if(_object.onScreen())
		{
			onScreenMovement();
			
		}
		else
		{
			offScreenMovement();
		}
	}
	
	public override void init(FlxSprite _object)
	{
		
		base.init (_object);
		// The as cast gives null for a sprite that is not an Enemy, and onScreenMovement reads
		// enemy on every on-screen step.
		enemy = (_object as Enemy);
		
		_object.speed = 400;
		followingTimer = 0;
		
		cs = 0;
		// initCircling runs once here to set circlingDir and the loop, then the state is
		// overridden to following, so a new plane chases first.
		initCircling();
		cs = STATE_FOLLOWING;
		
	}
	
	protected void initCircling()
	{
		
		turningTimer = 0;
		_object.velocity.x = 0;
		_object.velocity.y = 0;
		
		circlingDir = circlingDirections.getRndElement();
		
		float dist = _object.distanceTo(player._x,player._y);
		// The distance is clamped to 240..280 and then scaled by 1 - 0.25*random. For example, 300
		// clamps to 280, and a random value of 0.5 gives 280*0.875 = 245.
		if(dist>280)
			dist = 280;
		if(dist<240)
			dist = 240;
		
		circlingRadius = dist* (1-UMath.random()*0.25f);
		float angle = _object.angleTowards(player._x,player._y);
		
		
		
		circlingMiddle.x = _object._x + lengthdir_x(circlingRadius,angle);
		circlingMiddle.y = _object._y + lengthdir_y(circlingRadius,angle);
		
		currentCirclingAngle = startCirclingAngle = angle - 180;
		endCirclingAngle = angle - circlingDir*finalAngleDifference.getRndElement(true);
		
		circlingSpeed = (float)scaleclamp(circlingRadius,180,280,46.5f,30);
	}
	
	protected void circleAroundPoint()
	{
		// Aiming 90 degrees off the bearing to the centre, on the circlingDir side, keeps the
		// plane on a tangent. The turn limit 70*speed/300 is about 93.3 at speed 400.
		_object.setVelocity(_object.speed,_object.rotateTowardAngle(_object.angle,_object.angleTowards(circlingMiddle.x,circlingMiddle.y)+circlingDir*90,70*_object.speed/300));
		_object.angle = _object.direction = _object.getDirection();
		
		currentCirclingAngle+=circlingDir*circlingSpeed*timeElapsed;
		
		// At 0.8 per second, the timer passes turningLength 1 after 1.25 s of circling.
		turningTimer+=0.8f*timeElapsed;
		
		
		
		if(turningTimer>turningLength)
		{
			cs = STATE_CIRCLING;
			initCircling();
			cs = STATE_FOLLOWING;
			followingTimer = 0;
		}
	}
	
	protected void followPlayer(float followTurnSpeed = 300)
	{
		_object.setVelocity(_object.speed,_object.rotateTowardAngle(_object.direction,_object.angleTowards(player._x,player._y),followTurnSpeed));
		_object.angle = _object.direction = _object.getDirection();
	}
	
	protected void avoidPlayer(float followTurnSpeed = 300)
	{
		_object.setVelocity(_object.speed,_object.rotateTowardAngle(_object.direction,player.angleTowards(_object._x,_object._y),followTurnSpeed));
		_object.angle = _object.direction = _object.getDirection();
	}
	
	
	
	
	protected override void onScreenMovement() 
	{
		
		if(cs==STATE_CIRCLING)
		{
			circleAroundPoint();
			
		}
		else if(cs==STATE_FOLLOWING)
		{
			followPlayer(70*_object.speed/300);
			followingTimer+=timeElapsed;
			
			if(followingTimer>followLength)
			{
				cs = STATE_CIRCLING;
				initCircling();
			}
			
		}
		
		
		// This runs after the state step, so on the hit frame the avoid velocity below overwrites
		// the one just set. Clearing the flag makes one hit start one 0.4 s avoid.
		if(enemy.hitWithPropeler)
		{
			enemy.hitWithPropeler = false;
			cs = STATE_AVOIDING;
			avoidTimer = 0;
		}
		
		if(cs==STATE_AVOIDING)
		{
			avoidPlayer(70*_object.speed/300);
			avoidTimer+=timeElapsed;
			if(avoidTimer>0.4f)
			{
				cs = STATE_CIRCLING;
				initCircling();
			}
		}
		
		
		
	}
	
	protected override void offScreenMovement() 
	{
		_object.setVelocity(_object.speed,_object.rotateTowardAngle(_object.angle,_object.angleTowards(player._x,player._y)+circlingDir*30,140));
		_object.angle = _object.direction = _object.getDirection();
	}
	
	protected override void onEnterScreen()
	{
		base.onEnterScreen ();
	}
	
	protected override void onExitScreen()
	{
		base.onExitScreen ();
	}	
}
