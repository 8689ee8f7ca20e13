// Stand-in for DOTween's TweenSettingsExtensions (DG.Tweening): settings, callbacks and sequence building; ignored on a killed tween, as in DOTween.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
		{
			if (Live(t)) t.m_AutoKill = autoKillOnCompletion;
			return t;
		}

		public static T SetId<T>(this T t, object objectId) where T : Tween
		{
			if (Live(t)) t.id = objectId;
			return t;
		}

		public static T SetTarget<T>(this T t, object target) where T : Tween
		{
			if (Live(t)) t.m_Target = target;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			return SetLoops(t, loops, LoopType.Restart);
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			// loopType is ignored, so every loop restarts from the start value, whereas in DOTween
			// Yoyo plays back and forth and Incremental adds on each loop.
			if (Live(t) && !t.m_StartedUp) t.m_Loops = loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			if (Live(t))
			{
				t.m_Ease = ease;
				t.m_EaseCurve = null;
			}
			return t;
		}

		public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
		{
			if (Live(t)) t.m_EaseCurve = animCurve;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			if (Live(t) && !t.m_StartedUp) t.m_Delay = delay;
			return t;
		}

		public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
		{
			if (Live(t) && !t.m_StartedUp && t.m_Sequence == null) t.m_SpeedBased = isSpeedBased;
			return t;
		}

		// The target jumps to the given value now and tweens back to where it was.
		public static T From<T>(this T t) where T : Tweener
		{
			if (Live(t) && !t.m_StartedUp) t.m_SetFrom?.Invoke();
			return t;
		}

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
		{
			if (Live(t)) t.m_OnUpdate = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			if (Live(t)) t.m_OnComplete = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			if (Live(t)) t.m_OnKill = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			return Live(s) ? s.Insert(s.m_Duration, t) : s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			return Live(s) && !s.m_StartedUp ? s.AddInterval(interval) : s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			return Live(s) ? s.AddCallback(callback) : s;
		}

		/// <summary>
		/// forwardDirection is ignored here, whereas DOTween uses it as the target's forward axis
		/// when it turns to look along the path.
		/// </summary>
		public static TweenerCore<Vector3, Path, PathOptions> SetLookAt(this TweenerCore<Vector3, Path, PathOptions> t, float lookAhead, Vector3? forwardDirection = null, Vector3? up = null)
		{
			if (Live(t))
			{
				t.plugOptions.orientType = OrientType.ToPath;
				t.plugOptions.lookAhead = lookAhead;
				t.plugOptions.up = up;
			}
			return t;
		}

		private static bool Live(Tween t)
		{
			return t != null && t.m_Active;
		}
	}
}
