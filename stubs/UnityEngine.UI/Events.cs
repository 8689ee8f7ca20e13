// Stand-in for UnityEngine.Events (Unity engine): UnityAction delegates and UnityEvents with runtime listeners called in order.
using System;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	[Serializable]
	public abstract class UnityEventBase
	{
		// Runtime listeners as one multicast delegate: a clone of the component starts with none,
		// and an invocation walks the list as it was when it began.
		[NonSerialized]
		protected Delegate m_Calls;

		public void RemoveAllListeners()
		{
			m_Calls = null;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call)
		{
			m_Calls = Delegate.Combine(m_Calls, call);
		}

		public void RemoveListener(UnityAction call)
		{
			m_Calls = Delegate.RemoveAll(m_Calls, call);
		}

		public void Invoke()
		{
			((UnityAction)m_Calls)?.Invoke();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call)
		{
			m_Calls = Delegate.Combine(m_Calls, call);
		}

		public void Invoke(T0 arg0)
		{
			((UnityAction<T0>)m_Calls)?.Invoke(arg0);
		}
	}
}
