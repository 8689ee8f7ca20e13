// Stand-in for UnityEngine.MonoBehaviour and ScriptableObject (Unity engine): coroutines and Invoke run by StubEngine's player loop.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StubEngine.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			StubEngine.StopCoroutines(c => c == routine && c.m_Owner == this);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			StubEngine.StopCoroutines(c => c.m_Root == routine && c.m_Owner == this);
		}

		public void StopAllCoroutines()
		{
			StubEngine.StopCoroutines(c => c.m_Owner == this);
		}

		public void Invoke(string methodName, float time)
		{
			StubEngine.s_Invokes.Add(new StubEngine.PendingInvoke { m_Owner = this, m_Method = methodName, m_Time = Time.s_Time + time, m_Frame = Time.frameCount });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}

		internal static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
	}
}
