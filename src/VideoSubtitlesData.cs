using System;

/// <summary>
/// One subtitle of an intro video: the localization key of its text and the second it shows at.
/// </summary>
[Serializable]
public class VideoSubtitlesData
{
	public string key;
	public float time;

	/// <summary>
	/// Which video the subtitle belongs to (the loader index of its ViewVideoSubtitle).
	/// </summary>
	public int video;
}
