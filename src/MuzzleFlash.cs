/*
 * Plays a looping six-frame shooting animation and draws only while that animation is unfinished.
 * Starting to shoot restarts the animation with looping on; stopping turns looping off so the
 * current cycle can run out, after which draw skips the sprite. Placement rotates an offset around
 * the parent's center.
 */
using UnityEngine;
using System.Collections.Generic;

public class MuzzleFlash : FlxSprite 
{

	/// <summary>
	/// Static scratch point, overwritten on every placement call and shared by all flashes.
	/// </summary>
	static protected Point org = new Point(0,0);

	public void Construct()
	{
		Construct(0,0,null);
		loadGraphic( Data.instance.SpritePlayerMuzzleFlash );
		animation.add ("shooting", new List<int> {0,1,2,3,4,5}, 40, true);
        scaleX = scaleY = 1.7f;
	}

    public override void draw()
    {
        if (animation.curAnim != null && !animation.curAnim.finished)
        {
            base.draw();
        }
    }

	public void onShootingStarted ()
	{
        animation.play("shooting", true);
		animation.curAnim.looped = true;
	}

	public void onShootingStopped ()
	{
        if( animation.curAnim != null ) animation.curAnim.looped = false;
	}

    public virtual void setPositionRelativeToParent(Point position, float dir, Point posOffset, FlxSprite parent  )
    {
        this.parent = null;
        this.parent = parent;
        org.x = parent.width / 2 - parent.originX;
        org.y = parent.height / 2 - parent.originY;
        position.x -= org.x;
        position.y -= org.y;

        // Polar form of the offset: offset (3,4) gives r = 5 and a ≈ 53.13 degrees.
        float r = UMath.sqrt(UMath.pow(posOffset.x, 2) + UMath.pow(posOffset.y, 2));
        float a = 360 * UMath.atan2(posOffset.y, posOffset.x) / (2 * UMath.PI);

        // Rotates the offset by dir degrees: with dir = 90 and the offset above, the flash lands
        // at 143.13 degrees from the center.
        _x = position.x + r * UMath.cos(2 * UMath.PI * (dir + a) / 360);
        _y = position.y + r * UMath.sin(2 * UMath.PI * (dir + a) / 360);
    }
}
