/*
 * Reads an asset bundle from the persistent data folder with WWW, loads the GameObject named like
 * the bundle, and stores it in ListGameObjects under that name. It is a coroutine, so callers run
 * it with StartCoroutine, and the dictionary is filled only after the request completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	public class LoadAssetFromLocalCache : ISatrategyLoadAssetBundle 
	{

		private string _devicePlatform = string.Empty;
		public Dictionary<string, GameObject> ListGameObjects = new Dictionary<string, GameObject>();

		public IEnumerator LoadResourcesFromCache(string _path, string assetBundleName)
		{
			Debug.Log ("---- " + Application.dataPath + "/" + _devicePlatform + _path + assetBundleName);

			GameObject prefab = null;

			using (WWW www = new WWW("file:///" + Application.persistentDataPath + "/Assets/" + _devicePlatform + _path + "/" + assetBundleName))
			{
				yield return www;

				if (www.error != null)
					throw new System.Exception("WWW download had an error:" + www.error);
				AssetBundle bundle = www.assetBundle;

				prefab = bundle.LoadAsset<GameObject>(assetBundleName);

				if(ListGameObjects.ContainsKey(assetBundleName) == false)
				{
					ListGameObjects.Add(assetBundleName , prefab);
				}
				else
				{
					Debug.LogError("this " + assetBundleName + "contains !!!!");
				}
				// Unload(false) drops the bundle but keeps the loaded prefab alive, so the
				// dictionary entry stays usable.
				bundle.Unload(false);
			}
			yield return null;
		}
	}
}
