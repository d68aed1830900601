/// <summary>
/// Sandbox state that builds three solid sprites: a red bar driven by a MoveWASD component, a
/// translucent green overlay at the same spot, and a magenta block. The red bar and the overlay are
/// both stretched horizontally by 2, but the overlay pivots on its top-left corner. Each frame
/// after the base update, the red bar turns toward the mouse. The overlay copies only that angle,
/// not the bar's position, so it stays put when the bar moves. The magenta block's zero origin Y
/// keeps its top edge fixed while scaleY 2 doubles its height.
/// </summary>
public class TestState : FlxState
{
	FlxSprite rotatingSprite;
	FlxSprite overlaySprite;
	FlxSprite scaledSprite;
	
	public override void create()
	{
		base.create();
		
		rotatingSprite = FlxNew.Create<FlxSprite>(false);
		rotatingSprite.Construct(100, 100);
		rotatingSprite.makeGraphic(300, 50, 0xFFFF0000u);
		add(rotatingSprite);
		
		overlaySprite = FlxNew.Create<FlxSprite>(false);
		overlaySprite.Construct(100, 100);
		overlaySprite.makeGraphic(300, 50, 0x3300FF00u);
		add(overlaySprite);
		
		MoveWASD move = rotatingSprite.gameObject.AddComponent<MoveWASD>();
		move.Construct(rotatingSprite);
		
		rotatingSprite.scaleX = overlaySprite.scaleX = 2f;
		overlaySprite.originX = overlaySprite.originY = 0f;
		
		scaledSprite = FlxNew.Create<FlxSprite>(false);
		scaledSprite.Construct(100, 200);
		scaledSprite.makeGraphic(100, 200, 0xFFFF00FFu);
		add(scaledSprite);
		scaledSprite.scaleY = 2f;
		scaledSprite.originY = 0f;
		
		scaledSprite.x = 100;
		scaledSprite.y = 200;
	}
	
	public override void update()
	{
		base.update();
		
		rotatingSprite.angle = rotatingSprite.angleTowards(FlxG.mouse.x, FlxG.mouse.y);
		
		overlaySprite.angle = rotatingSprite.angle;
	}
}
