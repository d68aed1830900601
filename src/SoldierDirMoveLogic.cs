/*
 * Wanders a soldier across the field. It picks random destinations, steers its heading toward the
 * current one at a limited turn rate, and picks again on arrival or timeout. The same steering
 * runs whether the soldier is on screen or not.
 */
using UnityEngine;

public class SoldierDirMoveLogic : MoveLogic  {
	
	
	protected SoldierBase soldier;
	
	public float moveTimer;
	public float moveLength = 3; 
	protected float  destinationTimer;
	protected Point destPoint = new Point(0,0);
	
	public SoldierDirMoveLogic(){}
	
	public void Construct()
	{
		base.Construct ();
	}
	
	public override void moveObject()
	{	
		base.moveObject();
		if(soldier.onScreen())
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
		// soldier is the same sprite cast to SoldierBase; for any other sprite the cast gives
		// null.
		soldier = (_object as SoldierBase);
		base.init(_object);
		
		_object.speed = 120;
		destinationTimer = 0;
		setDestination();
		moveTimer = 0;
		
	}
	
	
	protected void selectDestinationOnField(int distanceFromEdge = 20, float maxDist = 10000)
	{
		// Points are drawn inside the field inset by distanceFromEdge. For example, with a width
		// of 480 and an inset of 50, _x falls between 50 and 430.
		float _x = distanceFromEdge + (gameSize.x - distanceFromEdge*2)*UMath.random();
		float _y = distanceFromEdge + (gameSize.y - distanceFromEdge*2)*UMath.random();	
		float dist = PH.distance(_x,_y,soldier._x,soldier._y);
		// Far points are pulled back to maxDist. Note that angleTowards here is measured from the
		// soldier to the target.
		if(dist>maxDist)
		{
			float  angle = PH.angleTowards(_x,_y,soldier._x,soldier._y);
			_x = soldier._x + maxDist*Mathf.Cos(angle*PH.DEG_TO_RAD);			
			_y = soldier._y + maxDist*Mathf.Sin(angle*PH.DEG_TO_RAD);
			
		}
		
		destPoint.x = _x;
		destPoint.y = _y;
		
		if(!soldier.onScreen())
		{
			soldier.direction = soldier.dir = PH.angleTowards(_x,_y,soldier._x,soldier._y);
		}
		
	}
	
	
	protected void setDestination()
	{
		destinationTimer = 0;
		
		selectDestinationOnField(50,240);
		
	}
	protected override void onScreenMovement() 
	{
		
		if(isOnScreen)
		{
			
			// offScreenMovement reuses this method, so this guard keeps moveTimer counting
			// on-screen time only.
			moveTimer+=timeElapsed;
			
			
		}
		
		
		destinationTimer+=timeElapsed;
		
		
		
		// A new target is chosen within 40 px of the current one or after 8 s, so an unreached
		// point holds the soldier for at most 8 s.
		if(PH.distance (soldier._x,soldier._y,destPoint.x,destPoint.y)<40 || destinationTimer>8)
		{
			setDestination();
			
		}
		
		soldier.setVelocity(soldier.speed,soldier.rotateTowardAngle(soldier.dir,soldier.angleTowards(destPoint.x,destPoint.y),30));
		soldier.dir = soldier.getDirection();
		
		
		
	}
	
	protected override void offScreenMovement() 
	{
		onScreenMovement();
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
