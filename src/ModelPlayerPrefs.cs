/*
 * One stored setting as a string pair; PlayerPrefsRequest.GetAllPlayerPrefs returns a list of
 * these.
 */
namespace Model
{
	public class ModelPlayerPrefs
	{
		public string key;
		public string value;
	}
}
