using System.Collections.Generic;
using BlendModes;
using UnityEngine;

/// <summary>
/// A trail of fading copies of a sprite. Each update records where the target is, once every
/// delay + 1 calls; copy i stands where the target was i records ago, turned by diffAngle, scaled
/// by diffScale and faded by diffAlpha once more for every step back.
/// </summary>
public class FlxTrail : FlxTypedGroup<FlxSprite>
{
	protected FlxSprite target;
	protected int delay;
	protected float startAlpha;
	protected float diffAngle;
	protected float trailScaleX;
	protected float trailScaleY;
	protected float diffScale;
	protected float diffAlpha;
	protected int counter;
	/// <summary>
	/// Newest first; z holds the angle.
	/// </summary>
	protected List<Point> recorded = new List<Point>();

	/// <summary>
	/// graphic null copies the target's current frame; scaleX and scaleY multiply the target's own
	/// scale.
	/// </summary>
	public void Construct(FlxSprite target, Sprite graphic, int length, int delay, float alpha, float diffAngle, float scaleX, float scaleY, float diffScale, float diffAlpha, BlendMode blend)
	{
		Construct(0);
		this.target = target;
		this.delay = delay;
		this.startAlpha = alpha;
		this.diffAngle = diffAngle;
		this.trailScaleX = scaleX;
		this.trailScaleY = scaleY;
		this.diffScale = diffScale;
		this.diffAlpha = diffAlpha;

		for (int i = 0; i < length; i++)
		{
			FlxSprite copy = FlxNew.Create<FlxSprite>();
			copy.Construct();
			copy.loadGraphic(graphic != null ? graphic : target.frame);
			copy.blend = blend;
			copy.exists = false;
			add(copy);
		}
	}

	public override void update()
	{
		counter++;
		if (counter <= delay)
		{
			return;
		}
		counter = 0;

		Point p;
		if (recorded.Count < members.Count)
		{
			p = new Point();
		}
		else
		{
			p = recorded[recorded.Count - 1];
			recorded.RemoveAt(recorded.Count - 1);
		}
		recorded.Insert(0, p.set(target.x, target.y, target.angle));

		for (int i = 0; i < members.Count; i++)
		{
			FlxSprite copy = members[i];
			if (i >= recorded.Count)
			{
				copy.exists = false;
				continue;
			}
			int step = i + 1;
			copy.exists = true;
			copy.scrollFactorX = target.scrollFactorX;
			copy.scrollFactorY = target.scrollFactorY;
			copy.angle = recorded[i].z + diffAngle * step;
			copy.scaleX = target.scaleX * trailScaleX + diffScale * step;
			copy.scaleY = target.scaleY * trailScaleY + diffScale * step;
			copy.x = recorded[i].x;
			copy.y = recorded[i].y;
			copy.alpha = startAlpha + diffAlpha * step;
		}
	}

	/// <summary>
	/// Forgets the recorded path, so the trail starts again from the target's next position.
	/// </summary>
	public override void reset()
	{
		recorded.Clear();
		counter = 0;
		foreach (FlxSprite copy in members)
		{
			copy.exists = false;
		}
	}

	public override void destroy()
	{
		foreach (FlxSprite copy in members)
		{
			copy.destroy();
		}
		base.destroy();
	}
}
