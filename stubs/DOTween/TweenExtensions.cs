// Stand-in for DOTween's TweenExtensions (DG.Tweening): control and queries of a tween; a null tween is ignored, as in DOTween.
using UnityEngine;

namespace DG.Tweening
{
	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false)
		{
			t?.DoKill(complete);
		}

		public static void Complete(this Tween t)
		{
			t?.DoComplete();
		}

		public static T Pause<T>(this T t) where T : Tween
		{
			if (t != null) t.m_Playing = false;
			return t;
		}

		public static T Play<T>(this T t) where T : Tween
		{
			if (t != null) t.m_Playing = true;
			return t;
		}

		public static void Restart(this Tween t, bool includeDelay = true)
		{
			t?.DoRestart(includeDelay);
		}

		public static bool IsActive(this Tween t)
		{
			return t != null && t.m_Active;
		}

		public static bool IsPlaying(this Tween t)
		{
			return IsActive(t) && t.m_Playing && !t.m_Complete;
		}

		// Waits until the tween completes or is killed.
		public static CustomYieldInstruction WaitForCompletion(this Tween t)
		{
			return new WaitForTween(t);
		}

		private sealed class WaitForTween : CustomYieldInstruction
		{
			private readonly Tween m_Tween;

			public WaitForTween(Tween tween)
			{
				m_Tween = tween;
			}

			public override bool keepWaiting
			{
				get { return IsActive(m_Tween) && !m_Tween.m_Complete; }
			}
		}
	}
}
