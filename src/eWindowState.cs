/// <summary>
/// State of a window view: closed, or open from the moment it is shown until it is pushed back to the pool.
/// </summary>
public enum eWindowState
{
	closeWindow,
	openingWindow
}
