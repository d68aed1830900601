using DG.Tweening;

/// <summary>
/// Easing curves over t / d (t from 0 to d gives 0 to 1; larger t keeps growing) and ready-made
/// tween sequences.
/// </summary>
public class UTween
{
	public static float quadIn(float t, float d = 1f)
	{
		t /= d;
		return t * t;
	}

	public static float quadOut(float t, float d = 1f)
	{
		t /= d;
		return t * (2f - t);
	}

	public static float quadInOut(float t, float d = 1f)
	{
		t /= d;
		if (t < 0.5f)
		{
			return 2f * t * t;
		}
		t = 2f - 2f * t;
		return 1f - t * t * 0.5f;
	}

	/// <summary>
	/// Dips slightly below 0 before rising, with the usual overshoot of 1.70158.
	/// </summary>
	public static float backIn(float t, float d = 1f)
	{
		float s = 1.70158f;
		t /= d;
		return t * t * ((s + 1f) * t - s);
	}

	/// <summary>
	/// Scales the sprite from minScale up to maxScale and back, each half taking duration seconds,
	/// repeated loops times.
	/// </summary>
	public static Sequence growAndShrinkSequence(FlxSprite sprite, float duration, float minScale, float maxScale, int loops)
	{
		Sequence s = DOTween.Sequence();
		s.Append(DOTween.To(newX => { sprite.scale = newX; }, minScale, maxScale, duration).SetEase(Ease.InOutQuad));
		s.Append(DOTween.To(newX => { sprite.scale = newX; }, maxScale, minScale, duration).SetEase(Ease.InOutQuad));
		s.SetLoops(loops);
		return s;
	}
}
