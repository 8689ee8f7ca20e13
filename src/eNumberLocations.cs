public enum eNumberLocations
{
	Planet1 = 1
}
