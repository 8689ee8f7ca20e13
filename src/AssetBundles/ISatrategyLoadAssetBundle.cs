using System.Collections;

namespace AssetBundles
{
	/// <summary>
	/// A way of loading a prefab from an asset bundle file.
	/// </summary>
	public interface ISatrategyLoadAssetBundle
	{
		IEnumerator LoadResourcesFromCache(string _path, string assetBundleName);
	}
}
