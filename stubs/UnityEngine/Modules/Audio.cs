// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener (Unity engine): silent; a source plays for its clip's length of game time.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// A blank clip lasts one second.
		public float length { get; internal set; } = 1f;
	}

	public class AudioListener : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		private bool m_Playing;
		private float m_StartTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		// Playing from Play() until the clip's length has passed (unscaled, as audio ignores
		// timeScale), or until Stop() when looping.
		public bool isPlaying
		{
			get
			{
				if (m_Playing && !loop && (clip == null || Time.unscaledTime - m_StartTime >= clip.length))
					m_Playing = false;
				return m_Playing;
			}
		}

		public void Play()
		{
			m_Playing = clip != null && isActiveAndEnabled;
			m_StartTime = Time.unscaledTime;
		}

		public void Stop()
		{
			m_Playing = false;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}
}
