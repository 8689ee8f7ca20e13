/*
 * A resource row made of an id, a name and a count.
 */
namespace Model
{
	public class ModelResources
	{
		public int id;
		public string name;
		public int count;
	}
}
