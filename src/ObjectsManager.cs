/*
 * Keeps a static, name-keyed registry of scene GameObjects and loads assets from AssetBundle files
 * under StreamingAssets/Assets. FindAllPathFileForAssetBundle must run first: it walks that folder
 * and maps each bare file name to its full path. Every bundle loader looks its file up in that map
 * by the lowercased name. LoadAndUpgradeObjectsBeforeStart picks planet 0's active location,
 * builds its objects through factories into the registry, adds tagged scene objects and loads
 * building upgrades. Loaded bundles are cached per name in three dictionaries that
 * UnloadLocationsAssets and UnloadLoadedSprite release, while DeleteAllObjectWithLocation destroys
 * location objects and empties the registry and the sprite-atlas cache.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;
using Model;
using Assets.SimpleZip;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using UnityEngine.Networking;

public static class ObjectsManager
{

    /// <summary>
    /// Selects which bundle cache LoadSpriteWithAplicationDataPath(name, type) uses: with none the
    /// bundle is kept until UnloadLoadedSprite, while autoUnload also lets UnloadLocationsAssets
    /// release it.
    /// </summary>
    public enum TypeOfDownloadSprite
    {

        none,
        autoUnload
    }

    /// <summary>
    /// Maps a bare file name, with extension and case-sensitive, to its full path; filled by
    /// FindAllPathFileForAssetBundle. When a name occurs twice, the first path found is the one
    /// kept here.
    /// </summary>
    private static Dictionary<string, string> _allPathFile = new Dictionary<string, string>();

    /// <summary>
    /// Full paths of files whose names were already taken in _allPathFile; they can't be looked up
    /// by name and only appear in GetAllPathFile.
    /// </summary>
    private static List<string> _allPathFileDuplicates = new List<string>();

    private static Sprite _loadSpriteFromFolderTexture = null;


    /// <summary>
    /// Shared registry from name to GameObject, holding scene instances, factory results and, via
    /// LoadEffectForAction, prefab assets. An entry can still hold a destroyed object, which Unity
    /// compares equal to null.
    /// </summary>
    public static Dictionary<string, GameObject> m_commonListGameObject = new Dictionary<string, GameObject>();

    /// <summary>
    /// Bundles loaded by GetCharacters, keyed by the name passed in.
    /// </summary>
    private static Dictionary<string, AssetBundle> m_allObjectCharacters = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Bundles kept until UnloadLoadedSprite, keyed by sprite name.
    /// </summary>
    private static Dictionary<string, AssetBundle> cachedLoadedImages = new Dictionary<string, AssetBundle>();
    /// <summary>
    /// Bundles that UnloadLocationsAssets also releases, keyed by sprite name.
    /// </summary>
    private static Dictionary<string, AssetBundle> cachedAutoUnloadLoadedImages = new Dictionary<string, AssetBundle>();


    private static List<ModelLocationObject> _modelLocationObject;

    /// <summary>
    /// Maps an atlas folder name to its sprites by sprite name; filled lazily by
    /// GetSpriteFromAtlases.
    /// </summary>
    private static Dictionary<string, Dictionary<string, Sprite>> _allAtlases = new Dictionary<string, Dictionary<string, Sprite>>();


    /// <summary>
    /// Stays 0 until LoadAndUpgradeObjectsBeforeStart sets it; DeleteAllObjectWithLocation queries
    /// objects for this id.
    /// </summary>
    private static int _activeLocationId = 0;


    public static int GetActiveLocationId
    {
        get { return _activeLocationId; }
    }

    /// <summary>
    /// Planet 0 must have a location flagged active, or locationData is null. If several are
    /// flagged, the first is used.
    /// </summary>
    public static void LoadAndUpgradeObjectsBeforeStart()
    {

        List<ModelInfoPlanet> listPlanet = RequestPlanet.GetInfoPlanetByNumber(0);

        ModelInfoPlanet locationData = listPlanet.Find(x => x.location_activate == true);

        // When no location is flagged active, reading location_id here throws a
        // NullReferenceException.
        _activeLocationId = locationData.location_id;

        _modelLocationObject = LocationObjectStrategy.GetAllObjByIdLocation(_activeLocationId);

        foreach (var locationObject in _modelLocationObject)
        {
            // Keeps only the active location's objects; a factory object whose name is already
            // registered is logged and skipped.
            if (locationObject.location_id == locationData.location_id)
            {
                ObjectsManager.FactoryCreateObjectAtStartGame(new CommonObjFactoryOnLocation(), locationObject);
            }

        }

        // Registers every scene object whose tag is named after an eTagsObjectsInScene member, so
        // placed objects become reachable by name; the first object with a given name wins.
        foreach (eTagsObjectsInScene eTagScene in Enum.GetValues(typeof(eTagsObjectsInScene)))
        {

            var allObjWithCurrentTag = GameObject.FindGameObjectsWithTag(eTagScene.ToString());
            foreach (var item in allObjWithCurrentTag)
            {
                if (!m_commonListGameObject.ContainsKey(item.name))
                {
                    m_commonListGameObject.Add(item.name, item);
                }

                // The upgrade load runs for every Building-tagged object, including ones not added
                // above because their name was already registered.
                if (eTagScene.ToString() == eTagsObjectsInScene.Building.ToString())
                    ObjectsManager.UpgradeObjectFactory(new BuildingFactory(), item.name);
            }

        }

    }

    /// <summary>
    /// Registers the factory's start-of-game object under name_object and returns the factory. It
    /// returns null, adding nothing, when the name is already registered (logged) or when the
    /// factory returns null.
    /// </summary>
    public static FactoryCreateObject FactoryCreateObjectAtStartGame(FactoryCreateObject factory, ModelLocationObject modelLocationObject)
    {

        if (!m_commonListGameObject.ContainsKey(modelLocationObject.name_object))
        {
            GameObject resultCreateObject = factory.FactoryCreateObjAtStartGame(modelLocationObject);

            if (resultCreateObject != null)
            {
                m_commonListGameObject.Add(modelLocationObject.name_object, resultCreateObject);
                return factory;
            }
            else return null;

        }
        else
        {
            Debug.LogError("modelLocationObject.name_object " + modelLocationObject.name_object);

            return null;
        }


    }

    /// <summary>
    /// Same contract as FactoryCreateObjectAtStartGame, but calls the factory's runtime creation
    /// method.
    /// </summary>
    public static FactoryCreateObject FactoryCreateObject(FactoryCreateObject factory, ModelLocationObject modelLocationObject)
    {

        if (!m_commonListGameObject.ContainsKey(modelLocationObject.name_object))
        {


            GameObject resultCreateObject = factory.FactoryCreateObj(modelLocationObject);
            if (resultCreateObject != null)
            {
                m_commonListGameObject.Add(modelLocationObject.name_object, resultCreateObject);
                return factory;
            }
            else return null;

        }
        else
        {
            Debug.LogError("[ObjectsManager:FactoryCreateObject]: Already in m_commonListGameObject " + modelLocationObject.name_object);

            return null;
        }


    }

    /// <summary>
    /// Exceptions from LoadUpgradeFromStart are caught and only the object name is logged, so one
    /// failing building does not stop the start-up loop; the factory is returned either way.
    /// </summary>
    static IUpgradeObjectFactory UpgradeObjectFactory(IUpgradeObjectFactory factory, string nameObj)
    {

        try
        {
            factory.LoadUpgradeFromStart(nameObj);

        }
        catch (Exception e)
        {
            Debug.LogError("nameObj " + nameObj);
        }

        return factory;
    }

    /// <summary>
    /// Unlike the other overload, this one neither checks nor updates the registry and ignores the
    /// created object; it always returns the factory.
    /// </summary>
    public static FactoryCreateObject FactoryCreateObject(FactoryCreateObject factory, string nameObj, string prebName, bool addObjInDB = false)
    {
        factory.FactoryCreateObj(nameObj, prebName, addObjInDB);
        return factory;
    }

    /// <summary>
    /// Stores the loaded prefab asset itself, not an instance, under the prefab's own name.
    /// </summary>
    static void LoadEffectForAction(string nameEffect)
    {

        if (!m_commonListGameObject.ContainsKey(nameEffect))
        {

            GameObject GENERATE_UNIVERSE_effect = Resources.Load<GameObject>("Prefabs/Location/" + nameEffect);

            m_commonListGameObject.Add(GENERATE_UNIVERSE_effect.name, GENERATE_UNIVERSE_effect);
        }
    }

    /// <summary>
    /// Caches the bundle rather than the object: the first call loads the bundle, and later calls
    /// reuse it. The returned GameObject is the bundle's asset, not a scene instance. Example:
    /// GetCharacters("Ab") reads _allPathFile["ab"], then loads asset "Ab".
    /// </summary>
    public static GameObject GetCharacters(string nameObject)
    {
        if (!m_allObjectCharacters.ContainsKey(nameObject))
        {
            AssetBundle temp = null;
            // Throws KeyNotFoundException unless FindAllPathFileForAssetBundle indexed a file
            // whose name equals the lowercased nameObject.
            temp = AssetBundle.LoadFromFile(_allPathFile[nameObject.ToLower()]);

            GameObject result = temp.LoadAsset<GameObject>(nameObject);
            m_allObjectCharacters.Add(nameObject, temp);

            return result;
        }
        else
        {
            GameObject result = m_allObjectCharacters[nameObject].LoadAsset<GameObject>(nameObject);

            return result;
        }


    }



    /// <summary>
    /// On a duplicate name, the stored entry is replaced only when it compares equal to null, as
    /// with an object already destroyed; a live entry is kept and the new object is ignored.
    /// </summary>
    public static void AddGameObjectInСommonList(GameObject obj, string nameObj)
    {
        if (!m_commonListGameObject.ContainsKey(nameObj))
            m_commonListGameObject.Add(nameObj, obj);
        else
        {
            Debug.LogError("obj Contains " + nameObj);
            if (m_commonListGameObject[nameObj] == null)
            {
                m_commonListGameObject[nameObj] = obj;
                Debug.LogError("Obj Contains " + nameObj + ". And NULL!!!");
            }
        }
    }

    /// <summary>
    /// Uses the object's own name as the key; a duplicate is logged and ignored.
    /// </summary>
    public static void AddGameObjectInСommonList(GameObject obj)
    {
        if (!m_commonListGameObject.ContainsKey(obj.name))
            m_commonListGameObject.Add(obj.name, obj);
        else
            Debug.LogError("obj Contains " + obj.name);

    }

    /// <summary>
    /// Drops the entry without destroying the object; an unknown name does nothing.
    /// </summary>
    public static void RemoveGameObjectFromCommonList(string nameObj)
    {
        m_commonListGameObject.Remove(nameObj);
    }

    /// <summary>
    /// Destroys the objects named in the active location's list and resets the atlas cache. It then
    /// empties the whole registry, so any other entries are dropped without being destroyed.
    /// </summary>
    public static void DeleteAllObjectWithLocation()
    {

        _modelLocationObject = LocationObjectStrategy.GetAllObjByIdLocation(_activeLocationId);
        _allAtlases.Clear();

        foreach (ModelLocationObject modelObject in _modelLocationObject)
        {
            if (m_commonListGameObject.ContainsKey(modelObject.name_object))
            {
                // Destroy takes effect at the end of the frame, so the object still exists until
                // then.
                UnityEngine.Object.Destroy(m_commonListGameObject[modelObject.name_object]);
                m_commonListGameObject.Remove(modelObject.name_object);
            }
        }
        
        m_commonListGameObject.Clear();
    }

    /// <summary>
    /// Releases all character bundles except the two fixed keys, plus every autoUnload image
    /// bundle. Unload(true) also destroys assets already loaded from those bundles. Bundles in
    /// cachedLoadedImages stay loaded.
    /// </summary>
    public static void UnloadLocationsAssets()
    {

        // Keys are collected first and removed after the loop because a Dictionary can't be
        // modified while it is being enumerated.
        List<string> _keyNeedRemove = new List<string>();

        foreach (var key in m_allObjectCharacters.Keys)
        {
            if (key != "TA_Ch_Trito" && key != "TA_Ch_Octy")
            {
                _keyNeedRemove.Add(key);
                m_allObjectCharacters[key].Unload(true);
            }
        }

        for (int i = 0; i < _keyNeedRemove.Count; i++)
        {
            m_allObjectCharacters.Remove(_keyNeedRemove[i]);
        }

        foreach (var key in cachedAutoUnloadLoadedImages.Keys)
        {
            cachedAutoUnloadLoadedImages[key].Unload(true);
        }

        cachedAutoUnloadLoadedImages.Clear();

        // Frees Resources-loaded assets that nothing references any more.
        Resources.UnloadUnusedAssets();
    }

    public static bool ContainsObjectFromLocation(string nameObj)
    {

        return m_commonListGameObject.ContainsKey(nameObj);
    }

    /// <summary>
    /// True only when the name is registered and its object compares equal to null, as after it was
    /// destroyed; an unregistered name gives false.
    /// </summary>
    public static bool ContainsObjectFromListAndEqualNull(string nameObj)
    {
        if (m_commonListGameObject.ContainsKey(nameObj))
        {
            if (m_commonListGameObject[nameObj] == null)
            {
                Debug.LogError("ContainsObjectFromListAndEqualNull " + nameObj);

                return true;
            }
            else
                return false;
        }
        else
            return false;
    }


    /// <summary>
    /// Looks the name up in the registry. With findOnScene, a miss first registers all tagged scene
    /// objects not yet known, then looks again. Returns null (logged) when the name is still
    /// absent. A registered but destroyed entry is returned as it is.
    /// </summary>
    public static GameObject GetGameObjectFormLocation(string name, bool findOnScene = false)
    {

        if (m_commonListGameObject.ContainsKey(name))
        {

            return m_commonListGameObject[name];
        }
        else
        {
            if (findOnScene)
            {
                foreach (eTagsObjectsInScene eTag in Enum.GetValues(typeof(eTagsObjectsInScene)))
                {
                    var allObjWithCurrentTag = GameObject.FindGameObjectsWithTag(eTag.ToString());
                    foreach (var item in allObjWithCurrentTag)
                    {
                        if (!ObjectsManager.m_commonListGameObject.ContainsKey(item.name))
                            ObjectsManager.m_commonListGameObject.Add(item.name, item);
                    }
                }
            }

            if (ObjectsManager.m_commonListGameObject.ContainsKey(name))
                return ObjectsManager.m_commonListGameObject[name];
            else
            {
                Debug.LogError("no ---- " + name);
                return null;
            }
        }
    }

    /// <summary>
    /// Reading the tag of a destroyed entry throws; the catch logs that key and goes on with the
    /// rest.
    /// </summary>
    public static List<GameObject> GetAllObjectWithTagFish()
    {
        List<GameObject> objectsFish = new List<GameObject>();

        foreach (var item in ObjectsManager.m_commonListGameObject)
        {
            try
            {
                if (item.Value.tag.ToString() == eTagsObjectsInScene.Fish.ToString())
                    objectsFish.Add(item.Value);
            }
            catch (Exception e)
            {
                Debug.LogError("[ObjectsManager:GetAllObjectWithTagFish]: Key: " + item.Key + " " + e.ToString());
            }
        }

        return objectsFish;
    }


    /// <summary>
    /// Builds a new list on each read from the registry entries that are not null and carry a
    /// ViewEventBaseObjectController.
    /// </summary>
    public static List<ViewEventBaseObjectController> GetViewEventObjectController
    {

        get
        {
            List<ViewEventBaseObjectController> result = new List<ViewEventBaseObjectController>();

            foreach (var item in ObjectsManager.m_commonListGameObject)
            {

                if (item.Value != null)
                {
                    var viewEventController = item.Value.GetComponent<ViewEventBaseObjectController>();

                    if (viewEventController != null)
                    {
                        result.Add(viewEventController);
                    }

                }



            }

            return result;
        }
    }

    /// <summary>
    /// The first request for an atlas loads every sprite under Resources/Textures/nameAtlas and
    /// caches them by name; later requests are dictionary lookups. An unknown sprite gives null,
    /// and an atlas folder with no sprites is cached as empty.
    /// </summary>
    public static Sprite GetSpriteFromAtlases(string nameAtlas, string nameSprite)
    {
        if (_allAtlases.ContainsKey(nameAtlas))
        {
            if (_allAtlases[nameAtlas].ContainsKey(nameSprite))
                return _allAtlases[nameAtlas][nameSprite];
            else
                return null;
        }
        else
        {
            var allLoadingSprites = Resources.LoadAll<Sprite>("Textures/" + nameAtlas);
            Dictionary<string, Sprite> someAtlasses = new Dictionary<string, Sprite>();
            foreach (var loadingSprite in allLoadingSprites)
            {

                // Sprite names within one atlas must be unique, or Add throws an
                // ArgumentException.
                someAtlasses.Add(loadingSprite.name, loadingSprite);
            }
            _allAtlases.Add(nameAtlas, someAtlasses);
            allLoadingSprites = null;

            if (_allAtlases[nameAtlas].ContainsKey(nameSprite))
                return _allAtlases[nameAtlas][nameSprite];
            else
                return null;

        }
    }

    /// <summary>
    /// Clears only the atlas cache; the bundle caches and the registry stay.
    /// </summary>
    public static void ClearAllСache()
    {
        _allAtlases.Clear();
    }

    /// <summary>
    /// Walks StreamingAssets/Assets depth-first with an explicit stack and returns the full path of
    /// every file, .meta files included. A directory whose subdirectories can't be listed is logged
    /// and skipped, but the GetFiles call below has no guard.
    /// </summary>
    public static List<string> GetAllPathFileInAssetFolder()
    {
        List<string> _sdPathList = new List<string>();
        Stack<string> _dirStack = new Stack<string>();
        List<string> _tempPathList = new List<string>();

        _dirStack.Push(Application.streamingAssetsPath + "/Assets");
        _sdPathList.Add(Application.streamingAssetsPath + "/Assets");

        while (_dirStack.Count > 0)
        {
            string _path = _dirStack.Pop();

            try
            {
                foreach (string _dir in Directory.GetDirectories(_path))
                {
                    _sdPathList.Add(_dir);
                    _dirStack.Push(_dir);
                }
            }
            catch (Exception _ex)
            {
                Debug.LogError("[ObjectsManager:GetAllPathFileInAssetFolder]: " + "Error in try-catch block: " + _ex.ToString());
            }
        }

        foreach (var item in _sdPathList)
        {
            DirectoryInfo info = new DirectoryInfo(item);
            FileInfo[] fileInfo = info.GetFiles();
            foreach (FileInfo file in fileInfo)
            {
                _tempPathList.Add(item + "/" + file.Name);
            }
        }

        return _tempPathList;
    }
    /// <summary>
    /// Must run before any bundle or image loader, since they all read _allPathFile. Rebuilds both
    /// indexes from scratch with the same walk as GetAllPathFileInAssetFolder, skipping .DS_Store
    /// and .meta files.
    /// </summary>
    public static void FindAllPathFileForAssetBundle()
    {
        List<string> _sdPathList = new List<string>();
        Stack<string> _dirStack = new Stack<string>();

        _allPathFile.Clear();
        _allPathFileDuplicates.Clear();

        _dirStack.Push(Application.streamingAssetsPath + "/Assets");
        _sdPathList.Add(Application.streamingAssetsPath + "/Assets");

        while (_dirStack.Count > 0)
        {
            string _path = _dirStack.Pop();

            try
            {
                foreach (string _dir in Directory.GetDirectories(_path))
                {
                    _sdPathList.Add(_dir);
                    _dirStack.Push(_dir);
                }
            }
            catch (Exception _ex)
            {
                Debug.LogError("[ObjectsManager:FindAllPathFileForAssetBundle]: " + "Error in try-catch block: " + _ex.ToString());
            }
        }

        // Directories are visited in discovery order, root first, so for a repeated name the first
        // copy found is indexed. Example: with Assets/x and Assets/A/x, _allPathFile["x"] points
        // to Assets/x and the second path goes to the duplicates list.
        foreach (var item in _sdPathList)
        {
            DirectoryInfo info = new DirectoryInfo(item);
            FileInfo[] fileInfo = info.GetFiles();
            foreach (FileInfo file in fileInfo)
            {
                if (file.Name == ".DS_Store")
                    continue;
                if (file.Name.EndsWith(".meta"))
                    continue;


                if (!_allPathFile.ContainsKey(file.Name))
                {
                    _allPathFile.Add(file.Name, item + "/" + file.Name);
                }
                else
                {

                    Debug.LogError("[ObjectsManager:FindAllPathFileForAssetBundle]: Duplicates in files. Duplicate: " + file.Name);
                    _allPathFileDuplicates.Add(item + "/" + file.Name);
                }

            }
        }
    }

    /// <summary>
    /// Exact, case-sensitive match on the file name with its extension.
    /// </summary>
    public static bool ExistPathFile(string name)
    {

        if (_allPathFile.ContainsKey(name))
        {
            return true;
        }


        return false;
    }

    /// <summary>
    /// Logs and returns null when the name isn't indexed.
    /// </summary>
    public static string GetPathFile(string name)
    {

        if (_allPathFile.ContainsKey(name))
        {
            return _allPathFile[name];
        }
        else
        {
            Debug.LogError("no object " + name);
            return null;
        }

    }

    /// <summary>
    /// Lists the indexed paths first, then the duplicate paths, so the result covers every file the
    /// last scan found.
    /// </summary>
    public static List<string> GetAllPathFile()
    {
        List<string> result = new List<string>();

        List<KeyValuePair<string, string>> _tempList = _allPathFile.ToList<KeyValuePair<string, string>>();

        _tempList.ForEach(item => result.Add(item.Value));

        result.AddRange(_allPathFileDuplicates);

        return result;
    }

    /// <summary>
    /// Lists only the given directory, not subfolders; .meta files are skipped, .DS_Store is not.
    /// </summary>
    public static List<string> GetFileNamesInDirectory(string directory)
    {
        List<string> result = new List<string>();
        DirectoryInfo info = new DirectoryInfo(directory);
        FileInfo[] fileInfo = info.GetFiles();
        foreach (FileInfo file in fileInfo)
        {
            if (file.Name.EndsWith(".meta"))
                continue;
            result.Add(file.Name);
        }
        return result;
    }

    /// <summary>
    /// Finds the bundle file by the lowercased name and the texture inside it by the name as given,
    /// caching the bundle in the dictionary that type selects. Each call makes a new Sprite
    /// covering the whole texture.
    /// </summary>
    public static Sprite LoadSpriteWithAplicationDataPath(string name, TypeOfDownloadSprite type)
    {

        Texture2D result = null;

        switch (type)
        {

            case TypeOfDownloadSprite.none:
                if (!cachedLoadedImages.ContainsKey(name))
                {
                    AssetBundle temp = null;
                    temp = AssetBundle.LoadFromFile(_allPathFile[name.ToLower()]);
                    result = temp.LoadAsset<Texture2D>(name);
                    cachedLoadedImages.Add(name, temp);
                }
                else
                {
                    result = cachedLoadedImages[name].LoadAsset<Texture2D>(name);
                }
                break;
            case TypeOfDownloadSprite.autoUnload:

                if (!cachedAutoUnloadLoadedImages.ContainsKey(name))
                {
                    AssetBundle temp = null;
                    temp = AssetBundle.LoadFromFile(_allPathFile[name.ToLower()]);
                    result = temp.LoadAsset<Texture2D>(name);
                    cachedAutoUnloadLoadedImages.Add(name, temp);
                }
                else
                {
                    result = cachedAutoUnloadLoadedImages[name].LoadAsset<Texture2D>(name);
                }
                break;
            default:
                break;
        }


        // A pivot of (0.5, 0.5) is the centre; for a 256×128 texture the rect is (0, 0, 256, 128).
        Sprite sprite = Sprite.Create(result, new Rect(0.0f, 0.0f, result.width, result.height), new Vector2(0.5f, 0.5f));

        sprite.name = name;

        return sprite;
    }


    /// <summary>
    /// Reads the PNG indexed under name + ".png" (not lowercased) straight from disk and decodes it
    /// into a new texture on every call, with no caching. Returns null when the name isn't indexed
    /// or the file no longer exists.
    /// </summary>
    public static Sprite LoadImageWithAplicationDataPath(string name)
    {

        if (_allPathFile.ContainsKey(name + ".png") && File.Exists(_allPathFile[name + ".png"]))
        {
            Byte[] _bytes = File.ReadAllBytes(_allPathFile[name + ".png"]);

            // LoadImage replaces the 1×1 size with the image's own size when decoding succeeds.
            Texture2D texture = new Texture2D(1, 1);

            texture.LoadImage(_bytes);

            Sprite sp = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));

            return sp;
        }

        return null;
    }

    /// <summary>
    /// Reuses a bundle from either cache; a newly loaded bundle stays loaded until UnloadLoadedSprite.
    /// </summary>
    public static Sprite LoadSpriteWithAplicationDataPath(string name, string expansion)
    {

        AssetBundle temp = null;
        // When the first lookup succeeds, the second is not evaluated; when both fail, temp is
        // null and the bundle is loaded and stored in cachedLoadedImages.
        if (!cachedLoadedImages.TryGetValue(name, out temp) && !cachedAutoUnloadLoadedImages.TryGetValue(name, out temp))
        {
            temp = AssetBundle.LoadFromFile(_allPathFile[name.ToLower()]);
            cachedLoadedImages.Add(name, temp);
        }
        Texture2D result = temp.LoadAsset<Texture2D>(name);

        Sprite sprite = Sprite.Create(result, new Rect(0.0f, 0.0f, result.width, result.height), new Vector2(0.5f, 0.5f));

        sprite.name = name;

        return sprite;
    }

    /// <summary>
    /// Releases the bundle from whichever caches hold it, destroying assets loaded from it; logs
    /// when neither cache has the name.
    /// </summary>
    public static void UnloadLoadedSprite(string name)
    {
        bool wasAnyUnload = false;
        if (cachedLoadedImages.ContainsKey(name))
        {
            cachedLoadedImages[name].Unload(true);
            cachedLoadedImages.Remove(name);
            wasAnyUnload = true;
        }
        if (cachedAutoUnloadLoadedImages.ContainsKey(name))
        {
            cachedAutoUnloadLoadedImages[name].Unload(true);
            cachedAutoUnloadLoadedImages.Remove(name);
            wasAnyUnload = true;
        }

        if (!wasAnyUnload)
            Debug.LogError("[ObjectsManager:UnloadLoadedSprite]: No downloaded asset with name: " + name);

    }

    /// <summary>
    /// Yields a single null, so a coroutine running it ends one frame later.
    /// </summary>
    public static IEnumerator IGetSpriteFromFolderTexture(string pathTexture, Action onLoad = null)
    {
        yield return null;
    }
}
