/*
 * A sprite whose visible width is cut from the right by a clipping component, in proportion to a
 * bar scale from 0 to 1. The barScale setter clamps the value and flags a redraw only when it
 * changes. draw then pushes the new clip amount to the component once per change.
 */
using BlendModes;
using DG.Tweening;

public class AlphaMaskedBar : FlxSprite
{
	public new float barScale {
		get {
			return _barScale;
		}
		set {
			// Out-of-range values are clamped: 1.3 becomes 1 and -0.2 becomes 0.
			if(value < 0)
			{
				value = 0;
			}
			
			if(value > 1)
			{
				value = 1;
			}
			
			if(lastValue != value)
			{
				drawAlphaMask = true;
			}
			
			lastValue = value;
			
			_barScale = value;
		}
	}
	
	// alpha
	
	private _2dxFX_Clipping alphaMask;
	
	protected bool drawAlphaMask = true;
	protected float lastValue = 1;
	protected float _barScale = 1;
	
	public void Construct(float X, float Y, UnityEngine.Sprite Graphic, float barScale = 1, float scaleY = 1)
	{
		base.Construct(X, Y, Graphic);
		
		this.scaleY = scaleY;
		this.barScale = barScale;
		
		drawAlphaMask = true;
		
		// Construct must run before draw, because draw dereferences alphaMask.
		alphaMask = gameObject.AddComponent<_2dxFX_Clipping>();
	}
	
	public override void destroy()
	{
		base.destroy();
	}
	
	public override void draw()
	{
		base.draw();
		
		if(drawAlphaMask) {
			// A scale of 0.25 clips 0.75 of the width, so only the left quarter shows.
			alphaMask._ClipRight = (1 - barScale);
			
			// new value is now lastValue so next time won't draw unless new lastValue is inserted
			drawAlphaMask = false;
		}
	}
}
