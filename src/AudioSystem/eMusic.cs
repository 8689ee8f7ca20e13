namespace AudioSystem
{
	/// <summary>
	/// Music tracks; each name is the clip name under Resources/Audio/Music.
	/// </summary>
	public enum eMusic
	{
		TA_Location_Main_Theme_Music,
		TA_Location_Planet_Popup_Music,
		TA_M3_Main_Theme_Music_01,
		TA_M3_Main_Theme_Music_02,
		TA_M3_Main_Theme_Music_03,
		TA_Event_Kitten_Main_Theme_Music
	}
}
