/*
 * A power-up icon that falls 70 units per second while spinning and fading, drawn on top of a
 * background sprite that copies its frame, position, angle, alpha and scale. The effect leaves
 * play once life passes maxLife.
 */
using System;
using System.Collections.Generic;

public class PowerUpRankDownEffect : FlxSprite
{
	private float life;

	private float maxLife = 2.4f;

	public FlxSprite levelSprite;

	public static FlxTypedGroupPowerUpRankDownEffect group;

	public float startScale = 1.5f;

	public void Construct()
	{
		Construct(0f, 0f);
		loadGraphic(Data.instance.SpritePowerUpsNew, isAnimated: true);
		for (int i = 0; i < 12; i++)
		{
			// Sets up twelve two-frame animations named "0" to "11", using sheet frames 2i and
			// 2i+1.
			animation.add(Convert.ToString(i), new List<int> { i * 2, i * 2 + 1 }, 2);
		}
		levelSprite = FlxNew.Create<FlxSprite>();
		levelSprite.Construct();
		levelSprite.loadGraphic(Data.instance.SpritePowerUpsBackgrounds, isAnimated: true);
		for (int i = 0; i < 4; i++)
		{
			levelSprite.animation.add(Convert.ToString(i), new List<int> { i * 2, i * 2 + 1 }, 0);
		}
		shakesOpposite = false;
	}

	public override void reset()
	{
		base.reset();
		life = 0f;
	}

	public override void update()
	{
		base.update();
		// Life rises by 2 per second, so the 2.4 maxLife lasts 1.2 seconds, and fading starts at
		// life 1.32, after 0.66 seconds.
		life += 2f * timeElapsed;
		y += 70f * timeElapsed;
		angularVelocity = 100f;
		alpha = scaleclamp(life, maxLife * 0.55f, maxLife, 1f, 0f);
		if (life > maxLife)
		{
			exists = false;
		}
	}

	public override void draw()
	{
		if (animation.curAnim != null && levelSprite.animation.curAnim != null)
		{
			levelSprite.animation.curAnim.curFrame = animation.curAnim.curFrame;
		}
		levelSprite._x = _x;
		levelSprite._y = _y;
		levelSprite.angle = angle;
		levelSprite.alpha = alpha;
		levelSprite.scaleX = (levelSprite.scaleY = scaleX);
		levelSprite.shakesOpposite = shakesOpposite;
		levelSprite.update();
		// The background is drawn before base.draw, so the icon renders over it.
		levelSprite.draw();
		base.draw();
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupPowerUpRankDownEffect>();
		group.Construct();
	}
}
