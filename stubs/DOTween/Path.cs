// Stand-in for DOTween's path plugin (DG.Tweening.Plugins.Core.PathCore.Path, DG.Tweening.Plugins.Options.PathOptions/OrientType): a path through waypoints, linear or Catmull-Rom, walked at even speed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Plugins.Options
{
	public enum OrientType
	{
		None, ToPath
	}

	public struct PathOptions
	{
		public OrientType orientType;
		public float lookAhead;
		public Vector3? up;
	}
}

namespace DG.Tweening.Plugins.Core.PathCore
{
	public class Path
	{
		internal readonly float length;
		private readonly List<Vector3> m_Points = new List<Vector3>();
		private readonly float[] m_Lengths;

		// The path starts where the target is when the tween starts, then goes through the waypoints.
		internal Path(PathType type, Vector3 start, Vector3[] waypoints, int resolution)
		{
			List<Vector3> wps = new List<Vector3> { start };
			wps.AddRange(waypoints);
			m_Points.Add(start);
			for (int i = 1; i < wps.Count; i++)
			{
				if (type == PathType.Linear)
				{
					m_Points.Add(wps[i]);
					continue;
				}
				Vector3 p0 = wps[Math.Max(i - 2, 0)], p1 = wps[i - 1], p2 = wps[i], p3 = wps[Math.Min(i + 1, wps.Count - 1)];
				for (int s = 1; s <= resolution; s++)
				{
					float t = (float)s / resolution;
					m_Points.Add(0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t)));
				}
			}
			m_Lengths = new float[m_Points.Count];
			for (int i = 1; i < m_Points.Count; i++)
			{
				m_Lengths[i] = m_Lengths[i - 1] + Vector3.Distance(m_Points[i - 1], m_Points[i]);
			}
			length = m_Lengths[m_Lengths.Length - 1];
		}

		// The point at the given fraction (0..1) of the path's length.
		internal Vector3 GetPoint(float perc)
		{
			float d = Math.Clamp(perc, 0f, 1f) * length;
			for (int i = 1; i < m_Points.Count; i++)
			{
				if (d <= m_Lengths[i] && m_Lengths[i] > m_Lengths[i - 1])
				{
					return m_Points[i - 1] + (m_Points[i] - m_Points[i - 1]) * ((d - m_Lengths[i - 1]) / (m_Lengths[i] - m_Lengths[i - 1]));
				}
			}
			return m_Points[m_Points.Count - 1];
		}
	}
}
