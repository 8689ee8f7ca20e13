using System;
using System.Globalization;
using UnityEngine;

namespace AudioSystem
{
	/// <summary>
	/// Lives across scenes from its first use. It creates and initializes the AudioPlayer, owns the clip
	/// store, and keeps the sound and music volumes in PlayerPrefs; a volume under 0.01 counts as switched off.
	/// </summary>
	public class AudioManager : MonoBehaviour
	{
		private const string PREFS_SOUND_VOLUME = "Audio_Sound_Volume";
		private const string PREFS_MUSIC_VOLUME = "Audio_Music_Volume";
		private const string PREFS_SOUND_VOLUME_ON = "Audio_Sound_Volume_On";
		private const string PREFS_MUSIC_VOLUME_ON = "Audio_Music_Volume_On";
		private const float MIN_VOLUME = 0.01f;

		private static AudioManager m_Instance;

		public static AudioManager Instance
		{
			get
			{
				if (m_Instance == null)
				{
					GameObject go = new GameObject("AudioManager");
					DontDestroyOnLoad(go);
					m_Instance = go.AddComponent<AudioManager>();
					m_Instance.Initialize();
				}
				return m_Instance;
			}
		}

		public static bool IsAlreadyInitialized
		{
			get { return m_Instance != null; }
		}

		/// <summary>
		/// Switching on restores the last volume that was on (full volume at first).
		/// </summary>
		public static bool IsSFXEnabled
		{
			get { return Instance.AudioPlayer.SfxVolume >= MIN_VOLUME; }
			set { Instance.AudioPlayer.SfxVolume = value ? LoadVolume(PREFS_SOUND_VOLUME_ON) : 0f; }
		}

		public static bool IsMusicEnabled
		{
			get { return Instance.AudioPlayer.MusicVolume >= MIN_VOLUME; }
			set { Instance.AudioPlayer.MusicVolume = value ? LoadVolume(PREFS_MUSIC_VOLUME_ON) : 0f; }
		}

		public AudioPlayer AudioPlayer { get; private set; }

		public AudioData AudioData { get; private set; }

		public void SaveSoundVolume(float volume)
		{
			SaveVolume(PREFS_SOUND_VOLUME, volume);
			if (volume >= MIN_VOLUME)
			{
				SaveVolume(PREFS_SOUND_VOLUME_ON, volume);
			}
		}

		public void SaveMusicVolume(float volume)
		{
			SaveVolume(PREFS_MUSIC_VOLUME, volume);
			if (volume >= MIN_VOLUME)
			{
				SaveVolume(PREFS_MUSIC_VOLUME_ON, volume);
			}
		}

		/// <summary>
		/// Loads the ambient sounds of the location; only the first location has its own set.
		/// </summary>
		public void OnLocationStart(eNameLocation location)
		{
			if (location != eNameLocation.Location_01)
			{
				return;
			}
			foreach (eSoundsLoc1 sound in Enum.GetValues(typeof(eSoundsLoc1)))
			{
				AudioData.GetClip(sound.ToString());
			}
		}

		/// <summary>
		/// Looping sounds left from the previous scene stop when the location shows.
		/// </summary>
		public void OnLocationEnable()
		{
			AudioPlayer.StopAllSounds();
		}

		public void OnMatch3Enable()
		{
			AudioPlayer.StopAllSounds();
		}

		private void Initialize()
		{
			AudioData = new AudioData();
			AudioPlayer = gameObject.AddComponent<AudioPlayer>();
			AudioPlayer.AudioManager = this;
			AudioPlayer.Initialize();
			AudioPlayer.SfxVolume = LoadVolume(PREFS_SOUND_VOLUME);
			AudioPlayer.MusicVolume = LoadVolume(PREFS_MUSIC_VOLUME);
		}

		private static float LoadVolume(string key)
		{
			float volume;
			if (float.TryParse(PlayerPrefs.GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out volume))
			{
				return volume;
			}
			return 1f;
		}

		private static void SaveVolume(string key, float volume)
		{
			PlayerPrefs.SetString(key, volume.ToString(CultureInfo.InvariantCulture));
		}
	}
}
