// Stand-in for DOTween's DOTween class (DG.Tweening): creates tweens and sequences, keeps the live ones and advances them each frame from a hidden "[DOTween]" object.
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
	internal sealed class DOTweenComponent : MonoBehaviour
	{
		private void Update()
		{
			DOTween.Update();
		}
	}

	public static class DOTween
	{
		private static readonly List<Tween> s_Tweens = new List<Tween>();
		private static DOTweenComponent s_Runner;

		internal static void Add(Tween t)
		{
			// No runner: the first tween, or the engine started a new run (which destroys every object), so the old tweens go.
			if (s_Runner == null)
			{
				foreach (Tween old in s_Tweens.ToArray())
				{
					old.DoKill(false, true);
				}
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Runner = go.AddComponent<DOTweenComponent>();
			}
			s_Tweens.Add(t);
		}

		internal static void Remove(Tween t)
		{
			s_Tweens.Remove(t);
		}

		internal static void Update()
		{
			foreach (Tween t in s_Tweens.ToArray())
			{
				t.Tick();
			}
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Tweener.Float(null, () => getter(), x => setter(x), endValue, duration);
		}

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		public static int Kill(object targetOrId, bool complete = false)
		{
			List<Tween> tweens = s_Tweens.FindAll(t => t.m_Active && (t.m_Target == targetOrId || Equals(t.id, targetOrId)));
			foreach (Tween t in tweens)
			{
				t.DoKill(complete);
			}
			return tweens.Count;
		}

		public static bool IsTweening(object targetOrId, bool alsoCheckIfIsPlaying = false)
		{
			return s_Tweens.Exists(t => t.m_Active && (t.m_Target == targetOrId || Equals(t.id, targetOrId)) && (!alsoCheckIfIsPlaying || t.IsPlaying()));
		}

		public static List<Tween> TweensByTarget(object target, bool playingOnly = false, List<Tween> fillableList = null)
		{
			List<Tween> list = fillableList ?? new List<Tween>();
			list.AddRange(s_Tweens.FindAll(t => t.m_Active && t.m_Target == target && (!playingOnly || t.IsPlaying())));
			return list.Count > 0 ? list : null;
		}
	}
}
