namespace Model
{
	/// <summary>
	/// A part of a building shown at level upgrade_now (0..max_upgrade); sub_object_name is unique.
	/// </summary>
	public class ModelSubObject
	{
		public int sub_object_id;
		public int object_id;
		public string sub_object_name;
		public int upgrade_now;
		public int max_upgrade;
	}
}
