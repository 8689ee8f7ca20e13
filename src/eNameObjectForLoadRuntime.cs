/// <summary>
/// Character prefabs a story can create, by the name of their asset bundle asset; none loads nothing.
/// </summary>
public enum eNameObjectForLoadRuntime
{
	none,
	TA_Ch_FishSimple01,
	TA_Ch_FishSimple02,
	TA_Ch_FishSimple03
}
