using System;
using UnityEngine;

/// <summary>
/// Measures how long a load from one scene to another takes and logs it when the loading screen hides.
/// </summary>
[Serializable]
public class TimeLoadCounter
{
	private LoadWindowManager.eNameScene m_FromScene;
	private LoadWindowManager.eNameScene m_ToScene;
	private float m_StartTime = -1f;

	public void StartToMeasureTime(LoadWindowManager.eNameScene fromScene, LoadWindowManager.eNameScene toScene)
	{
		m_FromScene = fromScene;
		m_ToScene = toScene;
		m_StartTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Does nothing unless a measure was started, so each start is logged once.
	/// </summary>
	public void FinishToMeasureTime()
	{
		if (m_StartTime < 0f)
		{
			return;
		}
		Debug.Log("[TimeLoadCounter]: " + m_FromScene + " -> " + m_ToScene + ": " + (Time.realtimeSinceStartup - m_StartTime).ToString("0.00") + " s");
		m_StartTime = -1f;
	}
}
