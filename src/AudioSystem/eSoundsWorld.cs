namespace AudioSystem
{
	/// <summary>
	/// Sounds of the location world; each name is the clip name under Resources/Audio/Sounds.
	/// </summary>
	public enum eSoundsWorld
	{
		TA_W_Bubble_Close,
		TA_W_Bubble_Open,
		TA_W_Building_Leaves_01,
		TA_W_Building_Leaves_02,
		TA_W_Building_Stone_01,
		TA_W_Building_Stone_02,
		TA_W_Building_Things_01,
		TA_W_Building_Things_02,
		TA_W_Building_Wood_01,
		TA_W_Building_Wood_02,
		TA_W_Chest_Appear,
		TA_W_Chest_Idle,
		TA_W_Chest_Open,
		TA_W_Create_Simple_Fish,
		TA_W_New_Task,
		TA_W_Swim_01,
		TA_W_Swim_02,
		TA_W_Trito_Attack,
		TA_W_Trito_Horn_01,
		TA_W_Trito_Horn_02,
		TA_W_Trito_Magic
	}
}
