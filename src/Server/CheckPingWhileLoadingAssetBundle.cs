/*
 * Runs a ping loop as a coroutine on a given MonoBehaviour and keeps its bad result until Check
 * hands it to the callback on the caller's frame. StartPing replaces any running loop, and
 * StopPing ends the loop and clears the result. Check stops the loop before reporting, so each
 * start reports at most once.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Server
{
	/// <summary>
	/// Pings the content server while bundles download. A ping that gets no answer within the time limit
	/// reports noInternet, an answer slower than the slow limit reports slowInternet; Check delivers the
	/// result on the owner's frame.
	/// </summary>
	public class CheckPingWhileLoadingAssetBundle
	{
		public enum eStateInternet
		{
			noInternet,
			slowInternet
		}

		private const string PING_ADDRESS = "127.0.0.1";
		private const float PING_INTERVAL = 5f;
		private const float PING_TIME_LIMIT = 3f;
		private const int SLOW_PING_MILLISECONDS = 1000;

		private readonly PingController m_PingController = new PingController();
		private Action<eStateInternet> m_OnBadConnection;
		private MonoBehaviour m_SupportMonoBehaviour;
		private Coroutine m_PingCoroutine;
		/// <summary>
		/// Set by PingLoop and cleared only by StopPing, so a later fast ping leaves an earlier bad
		/// result in place.
		/// </summary>
		private eStateInternet? m_Result;

		public void StartPing(Action<eStateInternet> onBadConnection, MonoBehaviour supportMonoBehaviour)
		{
			StopPing();
			m_OnBadConnection = onBadConnection;
			m_SupportMonoBehaviour = supportMonoBehaviour;
			m_PingCoroutine = m_SupportMonoBehaviour.StartCoroutine(PingLoop());
		}

		public void StopPing()
		{
			if (m_PingCoroutine != null && m_SupportMonoBehaviour != null)
			{
				m_SupportMonoBehaviour.StopCoroutine(m_PingCoroutine);
			}
			m_PingCoroutine = null;
			m_Result = null;
		}

		public void Check()
		{
			if (m_Result.HasValue && m_OnBadConnection != null)
			{
				// Read before StopPing, because StopPing clears it.
				eStateInternet result = m_Result.Value;
				StopPing();
				m_OnBadConnection(result);
			}
		}

		private IEnumerator PingLoop()
		{
			while (true)
			{
				m_PingController.Ping(PING_ADDRESS);
				float startTime = Time.realtimeSinceStartup;
				// Waits at most PING_TIME_LIMIT seconds of real time. A reply timed at 1200
				// against the 1000 limit gives slowInternet; a ping still pending after 3 s gives
				// noInternet.
				while (!m_PingController.IsDone() && Time.realtimeSinceStartup - startTime < PING_TIME_LIMIT)
				{
					yield return null;
				}
				if (!m_PingController.IsDone())
				{
					m_Result = eStateInternet.noInternet;
				}
				else if (m_PingController.GetTime() > SLOW_PING_MILLISECONDS)
				{
					m_Result = eStateInternet.slowInternet;
				}
				yield return new WaitForSeconds(PING_INTERVAL);
			}
		}
	}
}
