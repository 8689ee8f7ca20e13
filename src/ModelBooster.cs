/*
 * Plain data for a booster: its id, name and count.
 */
namespace Model
{
	public class ModelBooster
	{
		public int id;
		public string name;
		public int count;
	}
}
