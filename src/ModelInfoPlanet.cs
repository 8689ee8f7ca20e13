/// <summary>
/// The state of one chapter (location) on the planet map, a row of the user DB table info_planet.
/// </summary>
public class ModelInfoPlanet
{
	public int location_id;
	public eNameLocation location_name;
	public bool location_enable;
	public bool location_activate;
	public bool need_unlock;
	public int progress;
}
