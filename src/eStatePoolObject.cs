/// <summary>
/// Marks a pooled object may carry; a window marked notDestroyObj survives the location unload.
/// </summary>
public enum eStatePoolObject
{
	notDestroyObj
}
