namespace AudioSystem
{
	/// <summary>
	/// Sounds of the first location; each name is the clip name under Resources/Audio/Sounds.
	/// </summary>
	public enum eSoundsLoc1
	{
		TA_Loc1_Environment_01,
		TA_Loc1_Environment_02,
		TA_Loc1_Environment_03,
		TA_Loc1_Environment_04,
		TA_Loc1_Environment_05,
		TA_Loc1_Fireworks,
		TA_Loc1_Octy_Attack
	}
}
