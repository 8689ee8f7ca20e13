/*
 * Plain data holders: one asset bundle's path, size and version, and a list of such entries with a
 * total file count.
 */
using System.Collections.Generic;

using UnityEngine;

public class ModelLoadAssetBundle
{
    public string path { get; set; }
    public int size { get; set; }
    public int version { get; set; }
}

public class ModelCachedAssetBundles
{
    public List<ModelLoadAssetBundle> _listAssetBundleByCache = new List<ModelLoadAssetBundle>();
    public int countAllFile { get; set; }
}
