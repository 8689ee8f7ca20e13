namespace Model
{
	/// <summary>
	/// Completion of a task of a location, kept by task name.
	/// </summary>
	public class ModelTask
	{
		public int id;
		public string name_task;
		public string name_location;
		public bool complate;
	}
}
