/*
 * A power-up icon that grows by 2 over its life while fading, drawn on top of a background sprite.
 * Each draw copies the icon's frame, position, angle, alpha and scale into that background before
 * drawing it. The effect leaves play once life passes maxLife.
 */
using System;
using System.Collections.Generic;

public class PowerUpGrowEffect : FlxSprite
{
	private float life;

	private float maxLife = 2.4f;

	public FlxSprite levelSprite;

	public static FlxTypedGroupPowerUpGrowEffect group;

	public float startScale = 1.5f;

	public void Construct()
	{
		Construct(0f, 0f);
		loadGraphic(Data.instance.SpritePowerUpsNew, isAnimated: true);
		// Sets up twelve two-frame animations named "0" to "11", using sheet frames 2i and 2i+1.
		for (int i = 0; i < 12; i++)
		{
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
		life += 2f * timeElapsed;
		scaleX = (scaleY = scaleclamp(life, 0f, maxLife, startScale, startScale + 2f));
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
			// Copies the icon's current frame index, so the background shows the matching frame of
			// its own animation.
			levelSprite.animation.curAnim.curFrame = animation.curAnim.curFrame;
		}
		levelSprite._x = _x;
		levelSprite._y = _y;
		levelSprite.angle = angle;
		levelSprite.alpha = alpha;
		levelSprite.scaleX = (levelSprite.scaleY = scaleX);
		levelSprite.shakesOpposite = shakesOpposite;
		// The background is not added to any group in this class, so the icon updates and draws it
		// itself, before base.draw, which keeps the icon on top.
		levelSprite.update();
		levelSprite.draw();
		base.draw();
	}

	public static void CreateGroup()
	{
		group = FlxNew.Create<FlxTypedGroupPowerUpGrowEffect>();
		group.Construct();
	}
}
