/// <summary>
/// Build settings for the content server and the store: the bundle version this build expects and the
/// addresses of the bundle list and of each bundle file.
/// </summary>
public static class ServerController
{
	private const string SERVER_URL = "http://localhost/content/";

	public static readonly string GET_VERTION_BUNDEL_FILE = "1";

	public static StorePlatform GetStorePlatform
	{
		get { return StorePlatform.STANDALONE; }
	}

	public static string GetURLMapAssetBundle()
	{
		return SERVER_URL + "map?version=" + GET_VERTION_BUNDEL_FILE;
	}

	/// <summary>
	/// The path is the bundle's path as listed in the map, starting with a slash.
	/// </summary>
	public static string GetURLAssetBundle(string path)
	{
		return SERVER_URL + GET_VERTION_BUNDEL_FILE + path;
	}
}
