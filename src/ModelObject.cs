namespace Model
{
	/// <summary>
	/// A building of a location; its upgradable parts are ModelSubObject rows with the same object_id.
	/// </summary>
	public class ModelObject
	{
		public int object_id;
		public string object_name;
	}
}
