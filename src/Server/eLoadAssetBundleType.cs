namespace Server
{
	/// <summary>
	/// The loading states LoadAssetBundle can switch to.
	/// </summary>
	public enum eLoadAssetBundleType
	{
		LoadAssetBundle,
		LoadAssetBundleIfBuildVertionOld,
		LoadAssetBundleNoConnectedServer,
		LoadAssetBundleWithoutInternet_NoInternet,
		LoadAssetBundleWithoutInternet_SlowInternet
	}
}
