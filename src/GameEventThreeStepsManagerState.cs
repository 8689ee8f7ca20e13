/// <summary>
/// States of the three-steps event manager: init, progress and regress display, win, fail and wait.
/// </summary>
public enum GameEventThreeStepsManagerState
{
	NONE,
	INIT,
    SHOW_PROGRESS,
	SHOW_REGRESS,
	WIN,
	FAIL,
	WAIT,
}
