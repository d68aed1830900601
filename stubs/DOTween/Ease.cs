// Stand-in for DOTween's Ease enum and its easing curves (the standard Penner equations; elastic amplitude 1 and
// period 0.3 of the duration). OutQuad is the default ease of a tweener.
using System;

namespace DG.Tweening
{
	public enum Ease { Linear, InQuad, OutQuad, InOutQuad, InCubic, InOutCubic, OutExpo, OutElastic, InOutBounce }

	static class EaseCurves
	{
		/// Eased progress for t from 0 to 1.
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				case Ease.InCubic: return t * t * t;
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
				case Ease.OutElastic:
					if (t <= 0f || t >= 1f) return t;
					return MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
				case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) * 0.5f : OutBounce(2f * t - 1f) * 0.5f + 0.5f;
				default: return t;
			}
		}

		static float OutBounce(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}
	}
}
