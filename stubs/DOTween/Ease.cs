// Stand-in for DOTween's Ease enum and its ease equations (DG.Tweening): the standard curves, Flash kinds as linear, AnimationCurve eases.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
		InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
	}

	internal static class EaseManager
	{
		/// <summary>
		/// Back eases always use this overshoot here; DOTween reads it from the tween (the
		/// overshoot argument of SetEase), with 1.70158 as its default.
		/// </summary>
		private const float Overshoot = 1.70158f;
		private const float HalfPi = MathF.PI / 2f;

		// Eased position for a position t in 0..1 of the tween.
		internal static float Evaluate(Ease ease, AnimationCurve curve, float t)
		{
			if (curve != null)
			{
				Keyframe[] keys = curve.keys;
				return curve.Evaluate(keys.Length > 0 ? t * keys[keys.Length - 1].time : t);
			}
			switch (ease)
			{
				case Ease.Unset: return Evaluate(Ease.OutQuad, null, t);
				case Ease.InSine: return 1f - MathF.Cos(t * HalfPi);
				case Ease.OutSine: return MathF.Sin(t * HalfPi);
				case Ease.InOutSine: return -0.5f * (MathF.Cos(MathF.PI * t) - 1f);
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return -t * (t - 2f);
				case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
				case Ease.InCubic: return t * t * t;
				case Ease.OutCubic: return MathF.Pow(t - 1f, 3f) + 1f;
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 4f * MathF.Pow(t - 1f, 3f) + 1f;
				case Ease.InQuart: return MathF.Pow(t, 4f);
				case Ease.OutQuart: return 1f - MathF.Pow(t - 1f, 4f);
				case Ease.InOutQuart: return t < 0.5f ? 8f * MathF.Pow(t, 4f) : 1f - 8f * MathF.Pow(t - 1f, 4f);
				case Ease.InQuint: return MathF.Pow(t, 5f);
				case Ease.OutQuint: return MathF.Pow(t - 1f, 5f) + 1f;
				case Ease.InOutQuint: return t < 0.5f ? 16f * MathF.Pow(t, 5f) : 16f * MathF.Pow(t - 1f, 5f) + 1f;
				case Ease.InExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * (t - 1f));
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
				case Ease.InOutExpo:
					if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
					return t < 0.5f ? 0.5f * MathF.Pow(2f, 20f * t - 10f) : 1f - 0.5f * MathF.Pow(2f, -20f * t + 10f);
				case Ease.InCirc: return 1f - MathF.Sqrt(1f - t * t);
				case Ease.OutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
				case Ease.InOutCirc: return t < 0.5f ? 0.5f * (1f - MathF.Sqrt(1f - 4f * t * t)) : 0.5f * (MathF.Sqrt(1f - (2f * t - 2f) * (2f * t - 2f)) + 1f);
				case Ease.InElastic: return t <= 0f || t >= 1f ? t : -MathF.Pow(2f, 10f * (t - 1f)) * MathF.Sin((t - 1.075f) * 2f * MathF.PI / 0.3f);
				case Ease.OutElastic: return t <= 0f || t >= 1f ? t : MathF.Pow(2f, -10f * t) * MathF.Sin((t - 0.075f) * 2f * MathF.PI / 0.3f) + 1f;
				case Ease.InOutElastic:
					if (t <= 0f || t >= 1f) return t;
					float e = 2f * t - 1f, s = MathF.Sin((e - 0.1125f) * 2f * MathF.PI / 0.45f);
					return e < 0f ? -0.5f * MathF.Pow(2f, 10f * e) * s : 0.5f * MathF.Pow(2f, -10f * e) * s + 1f;
				case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
				case Ease.OutBack: return (t - 1f) * (t - 1f) * ((Overshoot + 1f) * (t - 1f) + Overshoot) + 1f;
				case Ease.InOutBack:
					float o = Overshoot * 1.525f, u = 2f * t;
					return u < 1f ? 0.5f * u * u * ((o + 1f) * u - o) : 0.5f * ((u - 2f) * (u - 2f) * ((o + 1f) * (u - 2f) + o) + 2f);
				case Ease.InBounce: return 1f - Bounce(1f - t);
				case Ease.OutBounce: return Bounce(t);
				case Ease.InOutBounce: return t < 0.5f ? 0.5f - 0.5f * Bounce(1f - 2f * t) : 0.5f + 0.5f * Bounce(2f * t - 1f);
				default: return t;
			}
		}

		private static float Bounce(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		}
	}
}
