/// <summary>
/// Completion status of a three-steps event: incomplete, ready or complete.
/// </summary>
public enum GameEventThreeStepsState
{
	INCOMPLETE,
	READY,
	COMPLETE,
}
