/// <summary>
/// Names of the locations that can be chosen for loading.
/// </summary>
public enum eLoadLocation
{
	Location_01,
	Location_02_01,
	Location_03_01
}
