/*
 * Drives a tank between random points on the field. A destination is drawn inside the edges and
 * limited in range, and the tank's angle is steered toward it at turn rate 30. A new destination
 * is drawn on arrival within 40 px or after 8 s. Off screen the same steering runs.
 */
using UnityEngine;

public class TankMoveLogic : MoveLogic  {

	public float moveTimer;
	public float moveLength = 3; 
	protected float  destinationTimer;
	protected Point destPoint = new Point(0,0);
	
	public TankMoveLogic(){}
	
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
		base.init(_object);
		
		_object.speed = 120;
		destinationTimer = 0;
		setDestination();
		moveTimer = 0;
		
	}
	
	
	protected void selectDestinationOnField(int distanceFromEdge = 20, float maxDist = 10000)
	{
		float _x = distanceFromEdge + (gameSize.x - distanceFromEdge*2)*UMath.random();
		float _y = distanceFromEdge + (gameSize.y - distanceFromEdge*2)*UMath.random();	
		float dist = PH.distance(_x,_y,_object._x,_object._y);
		// Targets beyond maxDist (240 from setDestination) are pulled in to maxDist from the tank,
		// using the bearing between the two points.
		if(dist>maxDist)
		{
			float  angle = PH.angleTowards(_x,_y,_object._x,_object._y);
			_x = _object._x + maxDist*Mathf.Cos(angle*PH.DEG_TO_RAD);			
			_y = _object._y + maxDist*Mathf.Sin(angle*PH.DEG_TO_RAD);
			
		}
		
		destPoint.x = _x;
		destPoint.y = _y;
		
		if(!_object.onScreen())
		{
			_object.direction = _object.angle = PH.angleTowards(_x,_y,_object._x,_object._y);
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
			
			// offScreenMovement calls this method too, so the isOnScreen guard keeps moveTimer to
			// on-screen time.
			moveTimer+=timeElapsed;
			
			
		}
		
		
		destinationTimer+=timeElapsed;
		
		
		
		if(PH.distance (_object._x,_object._y,destPoint.x,destPoint.y)<40 || destinationTimer>8)
		{
			setDestination();
			
		}
		
		_object.setVelocity(_object.speed,_object.rotateTowardAngle(_object.angle,_object.angleTowards(destPoint.x,destPoint.y),30));
		_object.angle =  _object.getDirection();
		
		
		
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
