namespace Model
{
	/// <summary>
	/// An object placed in a location: a row of location_object (user DB) or location_object_base
	/// (game DB).
	/// </summary>
	public class ModelLocationObject
	{
		public int location_object_id;
		public double pos_x;
		public double pos_y;
		public double pos_z;
		public int location_id;
		public string name_object;
		public string type_create_object;
		public bool enable_object_at_start_game;
		public string prefab_name;
		public int object_upgrade_id;
		public string type_object;
		public double rotation_x;
		public double rotation_y;
		public double rotation_z;
		public double scale_x;
		public double scale_y;
		public double scale_z;
	}
}
