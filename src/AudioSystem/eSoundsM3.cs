namespace AudioSystem
{
	/// <summary>
	/// Match-3 sounds; each name is the clip name under Resources/Audio/Sounds.
	/// </summary>
	public enum eSoundsM3
	{
	}
}
