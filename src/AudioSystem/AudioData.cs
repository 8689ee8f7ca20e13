using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudioSystem
{
	/// <summary>
	/// Loads the clips by name from Resources (sounds under Audio/Sounds, music under Audio/Music) and
	/// keeps the loaded sounds.
	/// </summary>
	public class AudioData
	{
		private const string SOUNDS_PATH = "Audio/Sounds/";
		private const string MUSIC_PATH = "Audio/Music/";

		private readonly Dictionary<string, AudioClip> m_Clips = new Dictionary<string, AudioClip>();

		public AudioClip GetClip(string clipName)
		{
			AudioClip clip;
			if (!m_Clips.TryGetValue(clipName, out clip) || clip == null)
			{
				clip = Resources.Load<AudioClip>(SOUNDS_PATH + clipName);
				if (clip == null)
				{
					return null;
				}
				// Players tell clips apart by name, so the clip carries the name it was asked by.
				clip.name = clipName;
				m_Clips[clipName] = clip;
			}
			return clip;
		}

		public AudioClip GetClip(eSoundsUI clipName)
		{
			return GetClip(clipName.ToString());
		}

		public AudioClip GetClip(eSoundsWorld clipName)
		{
			return GetClip(clipName.ToString());
		}

		public AudioClip GetClip(eSoundsM3 clipName)
		{
			return GetClip(clipName.ToString());
		}

		/// <summary>
		/// Hands the track's clip to onLoaded once it is loaded; a missing track is logged and nothing plays.
		/// </summary>
		public void StartLoadingStreamingMusicClip(eMusic track, Action<AudioClip> onLoaded)
		{
			AudioClip clip = Resources.Load<AudioClip>(MUSIC_PATH + track);
			if (clip == null)
			{
				Debug.LogError("[AudioData:StartLoadingStreamingMusicClip]: No music " + track);
				return;
			}
			clip.name = track.ToString();
			onLoaded(clip);
		}

		/// <summary>
		/// Loads every world sound ahead, so the first play of each does not wait for the load.
		/// </summary>
		public void LoadWorldCommonSounds()
		{
			foreach (eSoundsWorld sound in Enum.GetValues(typeof(eSoundsWorld)))
			{
				GetClip(sound);
			}
		}
	}
}
