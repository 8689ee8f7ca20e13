/// <summary>
/// Chapters in order: the value plus one is the chapter number and the location id.
/// </summary>
public enum eNameLocation
{
	Location_01,
	Location_02,
	Location_03,
	Location_04,
	Location_05,
	Earth
}
