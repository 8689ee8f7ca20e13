/// <summary>
/// Numbered planets holding the locations; Planet1 is the only value.
/// </summary>
public enum eNumberLocations
{
	Planet1
}
