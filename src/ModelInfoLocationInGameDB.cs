/// <summary>
/// A location whose content the game DB has (table info_location).
/// </summary>
public class ModelInfoLocationInGameDB
{
	public int id;
	public string name_location;
}
