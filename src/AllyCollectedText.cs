/*
 * A floating text that counts its life down each frame and kills itself at zero, and can pulse its
 * scale while doing so. Construct sets its fixed look once, and reset restores the per-use state
 * before each reuse.
 */
using UnityEngine;
using Flixel;

public class AllyCollectedText : GameText
{
	public static float MIN_START_X = 4f;

	public static float MIN_START_Y = 160f;

	public bool lowerAlphaWithLowerLife;

	public bool isComboText;

	public float life = 1f;

	public float pauseMovingUpTimer;

	public float lifeMulti = 1f;

	public void Construct()
	{
		Construct(0f, 0f, 500f, string.Empty, 28, "center", 14784002u);
		alpha = 1f;
		addFilter(0f, 90f, 0u, 1f, 0f, 0f, 1f, 0.149f);
		setBorderStyle(FlxText.OUTLINE, 0u, 1.3f, 1f);
	}

	public override void reset()
	{
		base.reset();
		life = 0.9f;
		acceleration.y = 0f;
		velocity.y = 0f;
		size = 28f;
		alignment = "center";
		color = 16765952u;
		alpha = 1f;
		isComboText = false;
		pauseMovingUpTimer = -1f;
		lifeMulti = 1f;
		width = FlxG.height;
		velocity.x = 0f;
		acceleration.x = 0f;
		lowerAlphaWithLowerLife = false;
		scaleX = (scaleY = 1f);
	}

	private void mergeNearbyFadeTexts()
	{
	}

	public override void update()
	{
		base.update();
		// With lifeMulti 1, life drops by 1.2 per second, so the 0.9 that reset sets lasts 0.75
		// seconds.
		life -= lifeMulti * 1.2f * timeElapsed;
		if (lowerAlphaWithLowerLife)
		{
			// Scale follows a sine over life, so it peaks at 1.5 when life is 0.5 and shrinks to 0
			// as life reaches 0.
			scaleX = (scaleY = 1.5f * Mathf.Sin(life * (float)System.Math.PI));
		}
		if (life <= 0f)
		{
			kill();
		}
		pauseMovingUpTimer -= timeElapsed;
	}
}
