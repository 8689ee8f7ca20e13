// Stand-in for DOTween's Tween, Tweener and TweenerCore (DG.Tweening): delay, loops, ease, speed and callbacks of one tween.
using System;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public abstract class ABSSequentiable
	{
		internal float m_Position;

		internal ABSSequentiable()
		{
		}
	}

	/// <summary>
	/// Holds only plugOptions: the start and end values live in the closures that Tweener.Value
	/// wires, while DOTween's TweenerCore exposes startValue, endValue, getter and setter as
	/// fields.
	/// </summary>
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal TPlugOptions plugOptions;

		internal TweenerCore(object target, float duration) : base(target, duration)
		{
		}
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public abstract class Tween : ABSSequentiable
	{
		public object id;
		public float timeScale = 1f;
		internal object m_Target;
		internal float m_Delay;
		internal float m_Duration;
		internal int m_Loops = 1;
		internal Ease m_Ease = Ease.OutQuad;
		internal AnimationCurve m_EaseCurve;
		internal bool m_SpeedBased;
		internal bool m_AutoKill = true;
		internal TweenCallback m_OnUpdate, m_OnComplete, m_OnKill;
		internal bool m_Active = true;
		internal bool m_Playing = true;
		internal bool m_Complete;
		internal bool m_StartedUp;
		internal Sequence m_Sequence;
		internal float m_Time;
		internal int m_CompletedLoops;

		internal Tween(object target, float duration)
		{
			m_Target = target;
			m_Duration = duration;
			DOTween.Add(this);
		}

		internal float Span
		{
			get { return m_Delay + m_Duration * m_Loops; }
		}

		internal abstract void Startup();

		internal abstract void Apply(float position);

		internal virtual void RewindContent()
		{
		}

		internal virtual void KillContent(bool silent)
		{
		}

		/// <summary>
		/// Time advances only by Time.deltaTime times this tween's timeScale, so it always follows
		/// scaled game time, whereas DOTween can also run a tween on unscaled time through
		/// SetUpdate.
		/// </summary>
		internal void Tick()
		{
			if (!m_Active || !m_Playing || m_Complete)
			{
				return;
			}
			if (m_Target is UnityEngine.Object o && o == null)
			{
				DoKill(false, true);
				return;
			}
			m_Time += Time.deltaTime * timeScale;
			Goto(m_Time);
		}

		// Moves the tween to the given time since its creation (delay included), firing the callbacks passed on the way.
		internal void Goto(float time)
		{
			if (!m_Active || m_Complete || time < m_Delay)
			{
				return;
			}
			float p = time - m_Delay;
			try
			{
				if (!m_StartedUp)
				{
					m_StartedUp = true;
					Startup();
				}
			}
			catch (Exception e)
			{
				Lost(e);
				return;
			}
			bool done = m_Loops >= 0 && p >= m_Duration * m_Loops;
			int loop = done ? Math.Max(m_Loops - 1, 0) : m_Duration > 0f ? (int)(p / m_Duration) : 0;
			while (m_CompletedLoops < loop)
			{
				m_CompletedLoops++;
				if (!SafeApply(1f))
				{
					return;
				}
				RewindContent();
			}
			if (!SafeApply(done || m_Duration <= 0f ? 1f : (p - loop * m_Duration) / m_Duration) || !Fire(m_OnUpdate) || !done)
			{
				return;
			}
			m_Complete = true;
			if (Fire(m_OnComplete) && m_AutoKill && m_Sequence == null)
			{
				DoKill(false);
			}
		}

		internal void DoComplete()
		{
			if (m_Active && !m_Complete && m_Loops >= 0)
			{
				Goto(float.PositiveInfinity);
			}
		}

		internal void DoKill(bool complete, bool silent = false)
		{
			if (complete)
			{
				DoComplete();
			}
			if (!m_Active)
			{
				return;
			}
			m_Active = false;
			DOTween.Remove(this);
			KillContent(silent);
			if (!silent)
			{
				Fire(m_OnKill);
			}
		}

		internal void DoRestart(bool includeDelay)
		{
			if (!m_Active)
			{
				return;
			}
			m_Complete = false;
			m_CompletedLoops = 0;
			m_Time = includeDelay ? 0f : m_Delay;
			RewindContent();
			m_Playing = true;
		}

		// Like DOTween's safe mode: an error inside a callback is logged and the tween goes on.
		internal bool Fire(TweenCallback callback)
		{
			if (callback != null)
			{
				try
				{
					callback();
				}
				catch (Exception e)
				{
					Debug.LogWarning("DOTween: an error inside a tween callback was taken care of > " + e);
				}
			}
			return m_Active;
		}

		// A getter or setter that fails (its target gone) kills the tween without callbacks.
		private bool SafeApply(float position)
		{
			try
			{
				Apply(EaseManager.Evaluate(m_Ease, m_EaseCurve, position));
				return m_Active;
			}
			catch (Exception e)
			{
				Lost(e);
				return false;
			}
		}

		private void Lost(Exception e)
		{
			Debug.LogWarning("DOTween: a tween's target or field is missing, the tween was killed > " + e.Message);
			DoKill(false, true);
		}
	}

	public class Tweener : Tween
	{
		internal Action m_Init;
		internal Action m_SetFrom;
		internal Func<float> m_Length;
		internal Action<float> m_Apply;

		internal Tweener(object target, float duration) : base(target, duration)
		{
		}

		internal override void Startup()
		{
			m_Init?.Invoke();
			if (m_SpeedBased && m_Length != null)
			{
				m_Duration = m_Duration > 0f ? m_Length() / m_Duration : 0f;
			}
		}

		internal override void Apply(float position)
		{
			m_Apply(position);
		}

		internal override void RewindContent()
		{
			if (m_StartedUp)
			{
				Apply(EaseManager.Evaluate(m_Ease, m_EaseCurve, 0f));
			}
		}

		internal static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration)
		{
			return Value(new Tweener(target, duration), get, set, end, (a, b, p) => a + (b - a) * p, (a, b) => Math.Abs(b - a));
		}

		internal static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
		{
			return Value(new Tweener(target, duration), get, set, end, (a, b, p) => a + (b - a) * p, Vector3.Distance);
		}

		// Wires a tween of one value from where it is when the tween starts (or from the From() value) to end.
		internal static Tweener Value<T>(Tweener t, Func<T> get, Action<T> set, T end, Func<T, T, float, T> lerp, Func<T, T, float> distance)
		{
			T from = default(T), to = end;
			bool fromSet = false;
			t.m_SetFrom = () =>
			{
				to = get();
				from = end;
				fromSet = true;
				set(from);
			};
			t.m_Init = () =>
			{
				if (fromSet)
				{
					return;
				}
				from = get();
				to = end;
			};
			if (distance != null)
			{
				t.m_Length = () => distance(from, to);
			}
			t.m_Apply = p => set(lerp(from, to, p));
			return t;
		}
	}
}
