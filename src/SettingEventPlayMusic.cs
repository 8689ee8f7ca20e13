namespace DialogueNodes
{
	/// <summary>
	/// What a skipped EventPlayMusic does: IsAlwaysPlay plays its music at once, PlayAfterSkip when the
	/// "some time later" window closes.
	/// </summary>
	public enum SettingEventPlayMusic
	{
		IsAlwaysPlay,
		PlayAfterSkip
	}
}
