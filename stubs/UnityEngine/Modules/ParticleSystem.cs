// Stand-in for UnityEngine.ParticleSystem and ParticleSystemStopBehavior (Unity engine): never holds particles; a played system counts as alive for one second of game time or until stopped.
namespace UnityEngine
{
	public enum ParticleSystemStopBehavior
	{
		StopEmittingAndClear,
		StopEmitting
	}

	public class ParticleSystem : Component
	{
		private const float Duration = 1f;

		private bool m_Playing;
		private float m_StartTime;

		public int particleCount => 0;

		private ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };
		}

		public void Play(bool withChildren = true)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.m_Playing = true;
				p.m_StartTime = Time.time;
			}
		}

		public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				p.m_Playing = false;
		}

		public void Clear(bool withChildren = true)
		{
		}

		public bool IsAlive(bool withChildren = true)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p.m_Playing && Time.time - p.m_StartTime < Duration)
					return true;
			}
			return false;
		}
	}
}
