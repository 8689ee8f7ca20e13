/// <summary>
/// Which of the two uses a SaveLoadLevelDialog was opened for.
/// </summary>
public enum SaveLoadDialogID
{
	LOAD_DIALOG,
	SAVE_DIALOG,
}
