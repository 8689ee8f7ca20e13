// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity engine): keys evaluated by Hermite interpolation, clamped at the ends.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
			inTangent = 0f;
			outTangent = 0f;
		}
	}

	public class AnimationCurve
	{
		private readonly List<Keyframe> m_Keys = new List<Keyframe>();
		// Keys added by AddKey(time, value) get smooth tangents, recomputed when keys are added.
		private readonly List<bool> m_Auto = new List<bool>();

		/// <summary>
		/// This is read-only here, while Unity's keys can also be assigned.
		/// </summary>
		public Keyframe[] keys => m_Keys.ToArray();

		public Keyframe this[int index] => m_Keys[index];

		public int AddKey(float time, float value)
		{
			int i = Insert(new Keyframe(time, value), true);
			if (i >= 0)
				Smooth();
			return i;
		}

		public int MoveKey(int index, Keyframe key)
		{
			m_Keys.RemoveAt(index);
			m_Auto.RemoveAt(index);
			return Insert(key, false);
		}

		private int Insert(Keyframe key, bool auto)
		{
			int i = 0;
			while (i < m_Keys.Count && m_Keys[i].time < key.time)
				i++;
			if (i < m_Keys.Count && m_Keys[i].time == key.time)
				return -1;
			m_Keys.Insert(i, key);
			m_Auto.Insert(i, auto);
			return i;
		}

		private void Smooth()
		{
			for (int i = 0; i < m_Keys.Count; i++)
			{
				if (!m_Auto[i])
					continue;
				Keyframe k = m_Keys[i];
				float s = 0f;
				if (i > 0 && i < m_Keys.Count - 1)
					s = (m_Keys[i + 1].value - m_Keys[i - 1].value) / (m_Keys[i + 1].time - m_Keys[i - 1].time);
				k.inTangent = k.outTangent = s;
				m_Keys[i] = k;
			}
		}

		public float Evaluate(float time)
		{
			int n = m_Keys.Count;
			if (n == 0)
				return 0f;
			if (time <= m_Keys[0].time)
				return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time)
				return m_Keys[n - 1].value;
			int i = 1;
			while (m_Keys[i].time < time)
				i++;
			Keyframe a = m_Keys[i - 1], b = m_Keys[i];
			float dt = b.time - a.time, s = (time - a.time) / dt, s2 = s * s, s3 = s2 * s;
			return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
				+ (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
		}
	}
}
