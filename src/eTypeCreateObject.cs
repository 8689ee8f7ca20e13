namespace Model
{
	/// <summary>
	/// Base objects come with the location (location_object_base); dynamic ones are created while
	/// playing and live only in the user DB.
	/// </summary>
	public enum eTypeCreateObject
	{
		baseObjectAtStartFirstGame,
		dynamicCreateObjectAtPlayGame
	}
}
