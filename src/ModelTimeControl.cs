/*
 * A timer row: start and finish as strings, a completion flag and a type.
 */
namespace Model
{
	public class ModelTimeControl
	{
		public int Id;
		public string start_timer;
		public string finish_timer;
		public bool complete;
		public string type_time;
	}
}
