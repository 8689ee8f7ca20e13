// Stand-in for RenderHeads AVPro Video's MediaPlayer, MediaPlayerEvent and ErrorCode (RenderHeads.Media.AVProVideo): no decoding; Play raises ReadyToPlay and Started, and FinishedPlaying after StubEngine.VideoLength seconds of game time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenderHeads.Media.AVProVideo
{
	public enum ErrorCode
	{
		None
	}

	public class MediaPlayerEvent
	{
		public enum EventType
		{
			ReadyToPlay, Started, FinishedPlaying
		}

		private readonly List<Action<MediaPlayer, EventType, ErrorCode>> m_Listeners = new List<Action<MediaPlayer, EventType, ErrorCode>>();

		public void AddListener(Action<MediaPlayer, EventType, ErrorCode> listener)
		{
			m_Listeners.Add(listener);
		}

		public void Invoke(MediaPlayer player, EventType type, ErrorCode errorCode)
		{
			foreach (Action<MediaPlayer, EventType, ErrorCode> listener in m_Listeners.ToArray())
			{
				listener(player, type, errorCode);
			}
		}
	}

	public class MediaPlayer : MonoBehaviour
	{
		private readonly MediaPlayerEvent m_Events = new MediaPlayerEvent();
		private bool m_Playing;
		private bool m_Started;
		private float m_Time;

		public MediaPlayerEvent Events
		{
			get { return m_Events; }
		}

		public void Play()
		{
			if (m_Playing)
			{
				return;
			}
			m_Playing = true;
			if (!m_Started)
			{
				m_Started = true;
				m_Events.Invoke(this, MediaPlayerEvent.EventType.ReadyToPlay, ErrorCode.None);
				m_Events.Invoke(this, MediaPlayerEvent.EventType.Started, ErrorCode.None);
			}
		}

		public void Stop()
		{
			m_Playing = false;
		}

		private void Update()
		{
			if (!m_Playing)
			{
				return;
			}
			m_Time += Time.deltaTime;
			float length = (float)StubEngine.VideoLength;
			// The end comes once scaled game time reaches StubEngine.VideoLength, or 2 seconds
			// when that is zero or less, whereas AVPro finishes when the video itself ends.
			if (m_Time >= (length > 0f ? length : 2f))
			{
				m_Playing = false;
				m_Events.Invoke(this, MediaPlayerEvent.EventType.FinishedPlaying, ErrorCode.None);
			}
		}
	}
}
