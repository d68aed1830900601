/*
 * Wanders a swimming soldier inside its water zone. It chooses random targets in the zone, steers
 * soldier.dir toward the current one, and chooses again on arrival or timeout. Position comes from
 * the sprite and heading from its SoldierBase view; off screen the same steering runs.
 */
using UnityEngine;

public class SwimmerMoveLogic : MoveLogic  {
	
	protected WaterZone waterZone;
	protected SoldierBase soldier;
	
	public float moveTimer;
	public float moveLength = 3; 
	protected float  destinationTimer;
	protected Point destPoint = new Point(0,0);
	
	public SwimmerMoveLogic(){}
	
	public void Construct()
	{
		base.Construct ();
	}
	
	
	/// <summary>
	/// Call this before init, since init picks the first destination from waterZone.
	/// </summary>
	public void setWaterZone(WaterZone waterZone)
	{
		this.waterZone = null;
		this.waterZone = waterZone;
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
		soldier = (_object as SoldierBase);
		base.init(_object);
		
		_object.speed = 120;
		destinationTimer = 0;
		setDestination();
		moveTimer = 0;
		
	}
	
	
	protected void selectDestinationOnField(int distanceFromEdge = 20, float maxDist = 10000)
	{
		// Targets keep 10 px inside each zone edge. For example, a zone 100 wide starting at x 200
		// gives _x between 210 and 290.
		float _x = waterZone.x + 10 + (waterZone.width - 20)*UMath.random();
		float _y = waterZone.y + 10 + (waterZone.height-20)*UMath.random();	
		float dist = PH.distance(_x,_y,_object._x,_object._y);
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
			_object.direction = soldier.dir = PH.angleTowards(_x,_y,_object._x,_object._y);
		}
		
	}
	
	
	protected void setDestination()
	{
		destinationTimer = 0;
		
		selectDestinationOnField(50,240);
		
	}
	protected override void onScreenMovement() 
	{
		
		// offScreenMovement reuses this method, so this guard keeps moveTimer counting on-screen
		// time only.
		if(isOnScreen)
		{
			
			moveTimer+=timeElapsed;
			
			
		}
		
		
		destinationTimer+=timeElapsed;
		
		
		
		if(PH.distance (_object._x,_object._y,destPoint.x,destPoint.y)<40 || destinationTimer>8)
		{
			setDestination();
			
		}
		
		_object.setVelocity(_object.speed,_object.rotateTowardAngle(soldier.dir,_object.angleTowards(destPoint.x,destPoint.y),30));
		soldier.dir = _object.getDirection();
		
		
		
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
