/// <summary>
/// Progress reported by a loading state to the splash screen.
/// </summary>
public enum eStateLoad
{
	startLoad,
	loadFromServer,
	localLoad,
	successLoad,
	stop
}
