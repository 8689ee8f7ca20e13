namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// Task icons, by the name of their image asset bundle.
	/// </summary>
	public enum eNameImageForTask
	{
		TA_UI_Icon_Task_Fish,
		TA_UI_Icon_Task_House,
		TA_UI_Icon_Task_Rock
	}
}
