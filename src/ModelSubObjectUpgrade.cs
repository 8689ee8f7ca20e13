/*
 * A sub-object's upgrade level, which ObjectRequest looks up by the sub-object's name.
 */
namespace Model
{
	public class ModelSubObjectUpgrade
	{
		public string sub_object_name;
		public int upgrade_now;
	}
}
