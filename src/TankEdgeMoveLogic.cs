/*
 * Moves a tank in short hops that avoid the middle of the play area. Each destination lies 90 to
 * 120 px away, 40 to 60 degrees to either side of the bearing toward a centre point, and is
 * redrawn while it falls inside a keep-out circle. The tank steers toward it at turn rate 80 and
 * picks again on arrival or after 8 s.
 */
using UnityEngine;

public class TankEdgeMoveLogic : MoveLogic  {
	
	public float moveTimer;
	public float moveLength = 3; 
	protected float  destinationTimer;
	protected Point destPoint = new Point(0,0);
	
	public TankEdgeMoveLogic(){}
	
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
		float maxDistFromCenter = Global.HEIGHT*0.3f;
		
		bool repeat = true;
		float _x = 0;
		float _y = 0;
		int counter = 0;
		
		while(repeat)
		{
			float chance = randomRange(0f,1f);
			float _angle = _object.angleTowards(Global.HEIGHT*0.5f,Global.HEIGHT*0.5f);
			if(chance>0.5f)
				_angle+=randomRange(40f,60f);
			else _angle-=randomRange(40f,60f);
			
			float dist = randomRange(90f,120f);
			_x = _object._x + lengthdir_x(dist,_angle);
			_y = _object._y + lengthdir_y(dist,_angle);
			// A candidate within 0.3*HEIGHT of the centre is rejected up to 10 times; the 11th is
			// kept wherever it lands. For example, with HEIGHT 320 the centre is (160,160) and the
			// keep-out radius is 96.
			if(PH.distance(Global.HEIGHT*0.5f,Global.HEIGHT*0.5f,_x,_y)<maxDistFromCenter && counter<10)
			{
				repeat = true;
				counter++;
			}
			else repeat = false;
			
			
		}
		
		
		destPoint.x = _x;
		destPoint.y = _y;
		
		if(!_object.onScreen())
		{
			// Off screen, the tank snaps to face the new target rather than turning toward it.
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
			
			moveTimer+=timeElapsed;

			
		}
		
		
		destinationTimer+=timeElapsed;
		
		
		
		if(PH.distance (_object._x,_object._y,destPoint.x,destPoint.y)<40 || destinationTimer>8)
		{
			setDestination();
			
		}
		
		_object.setVelocity(_object.speed,_object.rotateTowardAngle(_object.angle,_object.angleTowards(destPoint.x,destPoint.y),80));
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
