/*
 * Plane logic that loops around a fixed circle and chases the player only while wasHit is set.
 * init leaves it circling. Each time turningTimer passes turningLength the circle is rebuilt, and
 * if wasHit is true the plane follows the player for followLength seconds, after which wasHit is
 * cleared and circling resumes. wasHit starts true, so the first lap ends in one chase; later
 * chases need wasHit set again from outside this class. Off screen the plane heads toward the
 * player with a sideways offset.
 */
using UnityEngine;
using System.Collections.Generic;

public class AirplaneMoveLogicAttackWhenAttacked : MoveLogic  {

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
	public AirplaneMoveLogicAttackWhenAttacked(){}
	static AirplaneMoveLogicAttackWhenAttacked()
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
		cs = STATE_CIRCLING;
		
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
		
		// The circle is not tied to the player: its radius is 0.4 of the screen height, and its
		// centre is set from FlxG.center on both axes.
		circlingRadius = FlxG.height*0.4f;
		float angle = _object.angleTowards(player._x,player._y);
		

		circlingMiddle.x = FlxG.center;
		circlingMiddle.y = FlxG.center;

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
			// At 0.8 per second the timer passes 1 after 1.25 s, so each lap segment lasts that
			// long before wasHit is checked.
			if(wasHit)
			{
				cs = STATE_FOLLOWING;
				followingTimer = 0;
			}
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
				// Clearing wasHit here is what stops later laps from returning to following.
				wasHit = false;
				cs = STATE_CIRCLING;
				initCircling();
			}
			
		}
		
	}
	
	protected override void offScreenMovement() 
	{
		// The turn limit is 140, and the target bearing is the player's plus 30 degrees on the
		// circlingDir side.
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
