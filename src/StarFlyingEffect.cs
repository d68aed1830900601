/*
 * Pooled star icon that flies from a start point to a target, fixed to the screen, then hides
 * itself and calls onDestinationReached. CreateGroup must run before spawn, which recycles a star
 * from the static group, constructs it on first use, and resets life and delay. spawn then sets
 * the path, callback, duration and delay. While delay is positive the star neither moves nor
 * draws; the default of -1 starts it at once.
 */
using UnityEngine;

public class StarFlyingEffect : FlxSprite
{
	private float life = 0;
	public System.Action onDestinationReached;

	public static FlxTypedGroupStarFlyingEffect group;
	public float maxLife = 1;
	public float startScale = 1.5f;
	private float startX;
	private float startY;
	private float targetX;
	private float targetY;
	private float delay;

	public void Construct()
	{
		Construct(0, 0);
		loadGraphic(Data.instance.SpriteMapUIStarIcon);
		shakesOpposite = false;

		scrollFactorX = scrollFactorY = 0;
	}

	public static StarFlyingEffect spawn(float startX, float startY, float targetX, float targetY, int index, System.Action onDestinationReached, float maxLife, float delay = -1)
	{
		StarFlyingEffect t = group.recycleFromThis();
		if (!t._constructed) t.Construct();
		t.reset();
		t.start(startX, startY, targetX, targetY);
		t.onDestinationReached = onDestinationReached;
		t.maxLife = maxLife;
		t.delay = delay;
		t.scaleX = t.scaleY = 1.5f;

		return t;
	}

	public void start(float startX, float startY, float targetX, float targetY)
	{
		this.startX = startX;
		this.startY = startY;
		this.targetX = targetX;
		this.targetY = targetY;
		_x = startX;
		_y = startY;
	}

	public override void reset()
	{
		base.reset();
		life = 0;
		delay = 0;
	}

	public override void update()
	{
		if (delay > 0)
		{
			delay -= timeElapsed;
		}
		else
		{
			base.update();

			// life grows 1.75 per second, so maxLife 1 is reached after about 0.57 s. Alpha fades
			// from 1 to 0 over the last 45% of maxLife.
			life += 1.75f * timeElapsed;
			_x = scaleclamp(life, 0, maxLife, startX, targetX);
			_y = scaleclamp(life, 0, maxLife, startY, targetY);

			alpha = scaleclamp(life, maxLife * 0.55f, maxLife, 1, 0);

			if (life > maxLife)
			{
				exists = false;
				// Called without a null check, so every spawn caller must pass a callback.
				onDestinationReached();

				FlxG.state.removeFromActiveExclusivityList(this);
			}
		}
	}

	public override void draw()
	{
		if (delay <= 0)
		{
			base.draw();
		}
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupStarFlyingEffect>();
		group.Construct(0);
	}
}

public class FlxTypedGroupStarFlyingEffect : FlxTypedGroup<StarFlyingEffect>
{
}
