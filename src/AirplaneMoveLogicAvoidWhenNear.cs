/*
 * Plane logic that chases the player, loops around a point near it, and breaks away whenever the
 * player comes close. init starts it following; after followLength seconds initCircling builds a
 * loop, and circleAroundPoint returns to following after 1.25 s. Each on-screen step first checks
 * the player's distance; within 200 it forces the avoiding state, which steers straight away from
 * the player and then restarts circling. Off screen the plane heads toward the player with a
 * sideways offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirplaneMoveLogicAvoidWhenNear : MoveLogic  {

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
	public AirplaneMoveLogicAvoidWhenNear(){}
	static AirplaneMoveLogicAvoidWhenNear()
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
		enemy = (_object as Enemy);
		
		_object.speed = 400;
		followingTimer = 0;
		
		cs = 0;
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
		if(dist>280)
			dist = 280;
		if(dist<240)
			dist = 240;
		
		// The distance is clamped to 240..280 and then scaled by 1 - 0.25*random. For example, a
		// distance of 100 becomes 240, and a random value of 0.4 gives 240*0.9 = 216.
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
		_object.setVelocity(_object.speed,_object.rotateTowardAngle(_object.angle,_object.angleTowards(circlingMiddle.x,circlingMiddle.y)+circlingDir*90,70*_object.speed/300));
		_object.angle = _object.direction = _object.getDirection();
		
		currentCirclingAngle+=circlingDir*circlingSpeed*timeElapsed;
		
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
		// player.angleTowards is taken from the player to the plane, so rotating toward that
		// bearing turns the plane away from the player.
		_object.setVelocity(_object.speed,_object.rotateTowardAngle(_object.direction,player.angleTowards(_object._x,_object._y),followTurnSpeed));
		_object.angle = _object.direction = _object.getDirection();
	}
	
	
	
	
	protected override void onScreenMovement() 
	{
		
		// The proximity test runs before the state dispatch and resets avoidTimer every step.
		// While steps are shorter than 0.1 s, the avoid state therefore holds as long as the
		// player stays within 200, and it ends about 0.1 s after the player leaves that range.
		if(game.player.distanceTo(_object._x,_object._y)<200)
		{
			cs = STATE_AVOIDING;
			avoidTimer = 0;
		}
		
		// While avoiding, neither branch below runs, so only avoidPlayer sets the velocity.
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
		
		
		
		if(cs==STATE_AVOIDING)
		{
			avoidPlayer(70*_object.speed/300);
			avoidTimer+=timeElapsed;
			// When the break ends, initCircling builds a new loop from the plane's current
			// position.
			if(avoidTimer>0.1f)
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
