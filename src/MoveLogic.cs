/*
 * Base movement driver: moveObject checks whether the sprite is on screen, calls onEnterScreen or
 * onExitScreen when that changes, adds elapsed time to the matching timer, and runs the matching
 * virtual movement hook.
 */
using UnityEngine;

public class MoveLogic : FlxBasic {
	
	public bool isOnScreen;
	
	
	
	protected float  onScreenTimer;
	protected float  offScreenTimer;
	protected FlxSprite _object;
	
	
	
	public MoveLogic(){}
	
	
	public virtual void moveObject()
	{
		if(_object.onScreen())
		{
			if(!isOnScreen)
				onEnterScreen();
			isOnScreen = true;
			onScreenTimer+=timeElapsed;
			
			
			onScreenMovement();
			
		}else
		{
			if(isOnScreen)
				onExitScreen();
			isOnScreen = false;
			offScreenTimer+=timeElapsed;
			
			offScreenMovement();
		}
	}
	
	protected virtual void onEnterScreen()
	{
		// Both timers restart on each transition, so they measure time since the last change.
		onScreenTimer = offScreenTimer = 0;
	}
	
	protected virtual void onExitScreen()
	{
		onScreenTimer = offScreenTimer = 0;
	}
	
	protected virtual void onScreenMovement()
	{}
	
	protected virtual void offScreenMovement()
	{}
	
	public virtual void init(FlxSprite _object)
	{
		this._object = null;
		this._object = _object;
		
	}
	
	public void Construct()
	{
		base.Construct ();
		
	}
}
