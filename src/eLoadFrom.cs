/// <summary>
/// Where the location manager takes the location's content from.
/// </summary>
public enum eLoadFrom
{
	AssetBundle,
	Resources
}
