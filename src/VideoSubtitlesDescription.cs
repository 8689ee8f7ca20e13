using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The subtitles of the intro videos, kept in the Resources asset VideoSubtitlesDescription.
/// </summary>
public class VideoSubtitlesDescription : ScriptableObject
{
	private const string RESOURCES_PATH = "VideoSubtitlesDescription";

	private static VideoSubtitlesDescription m_Instance;

	[SerializeField]
	private List<VideoSubtitlesData> m_Subtitles = new List<VideoSubtitlesData>();

	/// <summary>
	/// Without the asset there are no subtitles.
	/// </summary>
	public static VideoSubtitlesDescription Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = Resources.Load<VideoSubtitlesDescription>(RESOURCES_PATH);
				if (m_Instance == null)
				{
					m_Instance = CreateInstance<VideoSubtitlesDescription>();
				}
			}
			return m_Instance;
		}
	}

	/// <summary>
	/// The video's subtitles in the order they show.
	/// </summary>
	public List<VideoSubtitlesData> GetSubtitlesData(int videoIndex)
	{
		List<VideoSubtitlesData> result = m_Subtitles.FindAll(item => item.video == videoIndex);
		result.Sort((a, b) => a.time.CompareTo(b.time));
		return result;
	}
}
