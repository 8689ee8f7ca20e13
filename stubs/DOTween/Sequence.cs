// Stand-in for DOTween's Sequence (DG.Tweening): nested tweens and callbacks laid out on one timeline that plays as a single tween.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public sealed class Sequence : Tween
	{
		private readonly List<ABSSequentiable> m_Items = new List<ABSSequentiable>();

		internal Sequence() : base(null, 0f)
		{
			m_Ease = Ease.Linear;
		}

		// As in DOTween, nothing can be added once the sequence has started or been killed: the tween then stays on its own.
		internal Sequence Insert(float at, Tween t)
		{
			if (!m_Active || m_StartedUp || m_Time > 0f || t == null || !t.m_Active || t.m_Sequence != null || t == this)
			{
				return this;
			}
			DOTween.Remove(t);
			t.m_Sequence = this;
			t.m_SpeedBased = false;
			if (t.m_Loops < 0)
			{
				t.m_Loops = 1;
			}
			t.m_Position = at;
			m_Items.Add(t);
			m_Duration = Math.Max(m_Duration, at + t.Span);
			return this;
		}

		internal Sequence AddInterval(float interval)
		{
			m_Duration += interval;
			return this;
		}

		internal Sequence AddCallback(TweenCallback callback)
		{
			if (m_Active && !m_StartedUp)
			{
				m_Items.Add(new SequenceCallback { m_Position = m_Duration, m_Callback = callback });
			}
			return this;
		}

		internal override void Startup()
		{
		}

		internal override void Apply(float position)
		{
			float now = position * m_Duration;
			foreach (ABSSequentiable item in m_Items)
			{
				if (now < item.m_Position)
				{
					continue;
				}
				if (item is Tween t)
				{
					t.Goto(now - item.m_Position);
				}
				else if (item is SequenceCallback c && !c.m_Fired)
				{
					c.m_Fired = true;
					Fire(c.m_Callback);
				}
				if (!m_Active)
				{
					return;
				}
			}
		}

		internal override void RewindContent()
		{
			for (int i = m_Items.Count - 1; i >= 0; i--)
			{
				if (m_Items[i] is Tween t)
				{
					t.m_Complete = false;
					t.m_CompletedLoops = 0;
					t.RewindContent();
				}
				else
				{
					((SequenceCallback)m_Items[i]).m_Fired = false;
				}
			}
		}

		internal override void KillContent(bool silent)
		{
			foreach (ABSSequentiable item in m_Items)
			{
				(item as Tween)?.DoKill(false, silent);
			}
		}

		private sealed class SequenceCallback : ABSSequentiable
		{
			internal TweenCallback m_Callback;
			internal bool m_Fired;
		}
	}
}
