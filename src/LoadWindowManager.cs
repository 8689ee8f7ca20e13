/*
 * Loads, reuses, hides and destroys UI window prefabs and location objects for the location,
 * match-3 and three-steps event screens, keeping UnityPoolManager in step with what is on screen.
 * Window names come from the nested enums, and each name maps to a Resources prefab under one of
 * three folders. Load methods first look for a copy already held by the pool and create a new
 * instance only when none is found. Every screen's load or teardown ends with the shared common
 * windows. LoadLocationFromCache switches which planet location is active in the stored planet
 * data, then loads that location from an asset bundle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public static class LoadWindowManager
{
    private static readonly string _pathWindowInLocation = "Window/Location/";
    private static readonly string _pathWindowInMatch3    = "Window/Match3/";
    private static readonly string _pathWindowCommon      = "Window/Common/";
    private static readonly string viewWindowControllerSuffix = "Controller";

    /// <summary>
    /// Returns the Resources folder of a window by checking its name against all three window
    /// enums, or null if no member matches. Later loops overwrite earlier matches, so a name found
    /// in several enums resolves to the common folder first, then match-3. For example,
    /// "WindowShop" gives "Window/Common/".
    /// </summary>
    public static string GetPathWindow(string windowName)
    {
        string result = null;
        foreach (eWindowNameInLocation element in Enum.GetValues(typeof(eWindowNameInLocation)))
        {
            if ( element.ToString() == windowName )
            {
                result =  _pathWindowInLocation;
            }
        }
        foreach (eWindowNameInMatch3 element in Enum.GetValues(typeof(eWindowNameInMatch3)))
        {
            if ( element.ToString() == windowName )
            {
                result =  _pathWindowInMatch3;
            }
        }
        foreach (eLoadCommonWindow element in Enum.GetValues(typeof(eLoadCommonWindow)))
        {
            if ( element.ToString() == windowName )
            {
                result =  _pathWindowCommon;
            }
        }
        return result;
    }
    
    #region Load and delete windows
    /// <summary>
    /// General: Load all windows in location
    /// </summary>
    public static void LoadAllWindowInLocation()
    {
        // Enum.GetValues yields members in declaration order, so windows are created in the order
        // listed in eWindowNameInLocation.
        foreach (LoadWindowManager.eWindowNameInLocation element in Enum.GetValues(typeof(LoadWindowManager.eWindowNameInLocation)))
        {
            // Windows the pool already reports as present are skipped, so calling this again does
            // not create duplicates.
            if ( UnityPoolManager.Instance.GetBaseWindowObject(element) == null )
            {
                // WindowExit is parented to the GameManager canvas instead of the location canvas,
                // and it is always loaded fresh rather than taken from a disabled pooled copy.
                if ( element == LoadWindowManager.eWindowNameInLocation.WindowExit )
                {
                    LoadWindow(_pathWindowInLocation, GameManager.Instance.GetCanvasGameManager.transform, element.ToString());
                }
                else
                {
                    // A disabled copy parked under the location canvas is re-enabled in place,
                    // which avoids another Resources load and Instantiate.
                    UnityPoolObject tempUPO = UnityPoolManager.Instance.GetDisabledBaseWindowObject(element, GameManager.Instance.LocatioinManager.GetCanvas.transform);
                    if ( tempUPO != null )
                    {
                        UnityPoolManager.Instance.EnableObject(element, GameManager.Instance.LocatioinManager.GetCanvas.transform);
                    }
                    else
                    {
                        LoadWindow(_pathWindowInLocation, GameManager.Instance.LocatioinManager.GetCanvas.transform, element.ToString());
                    }
                }
            }
        }
        // Common windows go under the same location canvas, after all location-specific windows.
        LoadCommonWindow(GameManager.Instance.LocatioinManager.GetCanvas.transform);
        Debug.Log("Finish load window");
    }
    /// <summary>
    /// General: Disable all windows in location
    /// </summary>
    public static void DisableAllWindowInLocation()
    {
        foreach (LoadWindowManager.eWindowNameInLocation element in Enum.GetValues(typeof(LoadWindowManager.eWindowNameInLocation)))
        {
            
            // Windows flagged notDestroyObj in their pool state keep running across this teardown.
            if ( UnityPoolManager.Instance.GetBaseWindowObject(element) != null
                && UnityPoolManager.Instance.GetBaseWindowObject(element).statePoolObj != null 
                && UnityPoolManager.Instance.GetBaseWindowObject(element).statePoolObj.Contains(eStatePoolObject.notDestroyObj) )
            {
                continue;
            }
            UnityPoolObject tempUPO = UnityPoolManager.Instance.GetBaseWindowObject(element);
            if ( tempUPO != null )
            {
                // A window that still sits under the location canvas is disabled back into the
                // pool for later reuse. One parented elsewhere, such as WindowExit under the
                // GameManager canvas, is destroyed instead, because the reuse lookup in
                // LoadAllWindowInLocation only searches the location canvas.
                if ( tempUPO.gameObject.transform.parent == GameManager.Instance.LocatioinManager.GetCanvas.transform )
                {
                    UnityPoolManager.Instance.DisableObject(element, tempUPO, GameManager.Instance.LocatioinManager.GetCanvas.transform);
                }
                else
                {
                    GameObject.Destroy(tempUPO.gameObject);
                }
                // DeleteObjectFromPool runs in both branches, so the next GetBaseWindowObject
                // lookup for this name comes back empty and a later load brings the window back.
                UnityPoolManager.Instance.DeleteObjectFromPool(element);
            }
        }
        DisableAllCommonWindow(GameManager.Instance.LocatioinManager.GetCanvas.transform);
    }
    /// <summary>
    /// Same skip rule as DisableAllWindowInLocation, but every other location window, common ones
    /// included, is destroyed rather than parked for reuse.
    /// </summary>
    public static void DeleteAllWindowInLocation()
    {
        foreach (LoadWindowManager.eWindowNameInLocation element in Enum.GetValues(typeof(LoadWindowManager.eWindowNameInLocation)))
        {
            if ( UnityPoolManager.Instance.GetBaseWindowObject(element) != null
                && UnityPoolManager.Instance.GetBaseWindowObject(element).statePoolObj != null 
                && UnityPoolManager.Instance.GetBaseWindowObject(element).statePoolObj.Contains(eStatePoolObject.notDestroyObj) )
            {
                continue;
            }
            if ( UnityPoolManager.Instance.GetBaseWindowObject(element) != null)
            {
                GameObject tempGO = UnityPoolManager.Instance.GetBaseWindowObject(element).gameObject;
                GameObject.Destroy(tempGO.gameObject);
                UnityPoolManager.Instance.DeleteObjectFromPool(element);
            }
        }
        DeleteAllCommonWindow();
    }

    /// <summary>
    /// Game event ThreeSteps:  Load all windows in  game event ThreeSteps
    /// </summary>
    public static void LoadAllWindowInGameEventThreeSteps()
    {
        // The event screen reuses the location window set and loads any missing one onto its own
        // canvas. Unlike the location path, it never looks for a disabled pooled copy.
        foreach (LoadWindowManager.eWindowNameInLocation element in Enum.GetValues(typeof(LoadWindowManager.eWindowNameInLocation)))
        {
            if ( UnityPoolManager.Instance.GetBaseWindowObject(element) == null )
            {
                LoadWindow(_pathWindowInLocation, GameManager.Instance.ViewGameEventThreeSteps.GetCanvas.transform, element.ToString());
            }
        }
        LoadCommonWindow(GameManager.Instance.ViewGameEventThreeSteps.GetCanvas.transform);
    }
    public static void DeleteAllWindowInGameEventThreeSteps()
    {
        foreach (LoadWindowManager.eWindowNameInLocation element in Enum.GetValues(typeof(LoadWindowManager.eWindowNameInLocation)))
        {
            // Only pool entries are removed here; the window GameObjects are not destroyed by this
            // method.
            UnityPoolManager.Instance.DeleteObjectFromPool(element);
        }
        DeleteAllCommonWindow();
    }
    /// <summary>
    /// Match3:  Load all windows in  match 3
    /// </summary>
    public static void LoadAllWindowInMatch3()
    {
        // No pool check is made, so each call instantiates a full new set of match-3 windows.
        foreach (var element in Enum.GetValues(typeof(LoadWindowManager.eWindowNameInMatch3)))
        {
            LoadWindow(_pathWindowInMatch3, GameManager.Instance.ViewMatch3Game.GetCanvas.transform, element.ToString());
        }
        LoadCommonWindow(GameManager.Instance.ViewMatch3Game.GetCanvas.transform);
    }
    public static void DeleteAllWindowInMatch3()
    {
        foreach (LoadWindowManager.eWindowNameInMatch3 element in Enum.GetValues(typeof(LoadWindowManager.eWindowNameInMatch3)))
        {
            UnityPoolManager.Instance.DeleteObjectFromPool(element);
        }
        DeleteAllCommonWindow();
    }
    #endregion

    /// <summary>
    /// Util: Delete window by name
    /// </summary>
    /// <param name="nameWindow"> Name object </param>
    public static void DeleteWindowByName(string nameWindow)
    {
        try
        {
            // If no window is registered under this name, reading .gameObject throws. The catch
            // below turns that into a logged error instead of an exception.
            GameObject tempGO = UnityPoolManager.Instance.GetBaseWindowObject(nameWindow).gameObject;
            UnityPoolManager.Instance.DeleteObjectFromPool(nameWindow);
            GameObject.Destroy(tempGO);
        }
        catch (Exception e)
        {
            Debug.LogError("no obj " + nameWindow);
        }
    }

        /// <summary>
        /// Util: Load location from cache, if she is not exculisive
        /// </summary>
        /// <param name="nameLocation"> Name location </param>
    public static void LoadLocationFromCache(string nameLocation)
    {
        Debug.Log("LoadLocationFromCache ---- " + nameLocation);
        // Only planet number 0 is consulted.
        List<ModelInfoPlanet> modelInfoPlanetList = RequestPlanet.GetInfoPlanetByNumber(0);
        // Only an entry whose name matches does anything. An inactive but enabled entry triggers a
        // switch, an already active entry is loaded only when the pool has no object for it, and a
        // disabled entry is ignored.
        foreach (var element in modelInfoPlanetList)
        {
            if ( element.location_name.ToString() == nameLocation && element.location_activate == false && element.location_enable == true)
            {
                // замена локаций
                //! удаляем старую локацию
                ModelInfoPlanet baseModelInfoPlanet = modelInfoPlanetList.Find(x => x.location_activate == true);
                // The previously active location is marked inactive and saved before the new one
                // is saved as active, so the stored data shows at most one active location that
                // this method has set.
                if ( baseModelInfoPlanet != null )
                {
                    baseModelInfoPlanet.location_activate = false;
                    RequestPlanet.UpdateInfoPlanet(baseModelInfoPlanet);
                    UnityPoolObject baseLocationObj = UnityPoolManager.Instance.GetBaseWindowObject(baseModelInfoPlanet.location_name);
                    if ( baseLocationObj != null )
                    {
                        GameObject tempGO = UnityPoolManager.Instance.GetBaseWindowObject(baseModelInfoPlanet.location_name).gameObject;
                        UnityPoolManager.Instance.DeleteObjectFromPool(baseModelInfoPlanet.location_name);
                        GameObject.Destroy(tempGO);
                    }
                }
                element.location_activate = true;
                RequestPlanet.UpdateInfoPlanet(element);
                // LoadBundle true makes LoadlocationObj read the location from an asset bundle on
                // disk rather than from Resources.
                LoadlocationObj("Location/", GameManager.Instance.LocatioinManager.transform, nameLocation.ToString(), true);
                Debug.Log("LoadLocationFromCache22 ---- " + nameLocation);
                // The loop stops after the first load, because the list is being searched for just
                // one location.
                break;
            }
            else if ( element.location_name.ToString() == nameLocation && element.location_activate == true)
            {
                if ( UnityPoolManager.Instance.GetBaseWindowObject(element.location_name) == null )
                {
                    LoadlocationObj("Location/", GameManager.Instance.LocatioinManager.transform, nameLocation.ToString(), true);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Loader: Load location manager
    /// </summary>
    public static void LoadLocationManager()
    {
        Debug.Log("LoadLocationManager ---- ");
        // Loads the Resources prefab "LocationManager/LocationManager" and places it beside
        // GameManager, under GameManager's parent.
        LoadlocationObj("LocationManager/", GameManager.Instance.transform.parent, "LocationManager");
    }

    #region common method load/delete for window
    /// <summary>
    /// Load common window (scene match 3, event thre steps)
    /// </summary>
    /// <param name="parentTransform"> Transform parent </param>
    private static void LoadCommonWindow(Transform parentTransform)
    {
        // For each common window, a disabled copy already under this parent is re-enabled; if
        // there is none, a new instance is loaded from Window/Common/.
        foreach (LoadWindowManager.eLoadCommonWindow element in Enum.GetValues(typeof(LoadWindowManager.eLoadCommonWindow)))
        {
            UnityPoolObject tempUPO = UnityPoolManager.Instance.GetDisabledBaseWindowObject(element, parentTransform);
            if ( tempUPO != null )
            {
                UnityPoolManager.Instance.EnableObject(element, parentTransform);
            }
            else
            {
                LoadWindow(_pathWindowCommon, parentTransform, element.ToString());
            }
        }
    }
    /// <summary>
    /// Delete all window in common 
    /// </summary>
    private static void DeleteAllCommonWindow()
    {
        foreach (eLoadCommonWindow element in Enum.GetValues(typeof(eLoadCommonWindow)))
        {
            if ( UnityPoolManager.Instance.GetBaseWindowObject(element) != null )
            {
                GameObject tempGO = UnityPoolManager.Instance.GetBaseWindowObject(element).gameObject;
                GameObject.Destroy(tempGO);
            }
            // DeleteObjectFromPool is called even when no object exists, so each common name is
            // cleared from the pool every time.
            UnityPoolManager.Instance.DeleteObjectFromPool(element);
        }
    }
    private static void DisableAllCommonWindow(Transform parentTransform)
    {
        foreach (eLoadCommonWindow element in Enum.GetValues(typeof(eLoadCommonWindow)))
        {
            UnityPoolObject tempUPO = UnityPoolManager.Instance.GetBaseWindowObject(element);
            if ( tempUPO != null )
            {
                // Same rule as for location windows: disable for reuse under the given parent,
                // otherwise destroy, then clear the pool entry.
                if ( tempUPO.gameObject.transform.parent == parentTransform )
                {
                    UnityPoolManager.Instance.DisableObject(element, tempUPO, parentTransform);
                }
                else
                {
                    GameObject.Destroy(tempUPO.gameObject);
                }
                UnityPoolManager.Instance.DeleteObjectFromPool(element);
            }
        }
    }
    #endregion

    /// <summary>
    /// Load window from path
    /// </summary>
    /// <param name="path"> Path to object in resources </param>
    /// <param name="parent"> Parent object </param>
    /// <param name="name"> Name  object </param>
    /// <returns> Is create object to ==null</returns>
    public static GameObject LoadWindow(string path, Transform parent, string name)
    {
        GameObject loadedObject = null;
        // The prefab path is folder, name and the "Controller" suffix, for example
        // "Window/Match3/" + "WindowMatch3Win" + "Controller" gives
        // "Window/Match3/WindowMatch3WinController".
        loadedObject = Resources.Load(path + name + viewWindowControllerSuffix) as GameObject;
        if ( loadedObject == null )
        {
            Debug.LogError("[LoadWindowManager:LoadWindow]: No window: " + path + name + viewWindowControllerSuffix);
            return null;
        }
        // The prefab is deactivated before it is cloned, so the clone also starts inactive. Its
        // scripts do not run Awake or OnEnable until the pool or the caller activates it.
        loadedObject.SetActive(false);
        loadedObject = GameObject.Instantiate(loadedObject);
        // Passing false for worldPositionStays keeps the prefab's local layout relative to the new
        // canvas parent.
        loadedObject.transform.SetParent(parent, false);
        UnityPoolObject tempUPO = loadedObject.GetComponent<UnityPoolObject>();
        if ( tempUPO != null )
        {
            // The pool entry is keyed by the bare window name, without the suffix, which is the
            // same string the enum-based lookups use.
            tempUPO.SetBasePoolObjectName(name);
            UnityPoolManager.Instance.PushStartScene(name.ToString(), tempUPO);
            tempUPO.StartPush();
            tempUPO.SetLocalizationElements();
        }
        return loadedObject;
    }

    /// <summary>
    /// Loads a location object either from an asset bundle file or from Resources at path plus
    /// name, with no suffix. It registers the object with the pool like LoadWindow, but it sets no
    /// base pool name and no localization.
    /// </summary>
    private static GameObject LoadlocationObj(string path, Transform parent, string name, bool LoadBundle = false)
    {
        GameObject loadedObject = null;
        if (LoadBundle == true)
        {
            // The bundle file is found by the lower-cased name, while the asset inside it is
            // loaded by the name as given.
            AssetBundle bundle = AssetBundle.LoadFromFile(ObjectsManager.GetPathFile(name.ToLower()));
            if ( bundle == null )
            {
                Debug.Log("---- == null " + ObjectsManager.GetPathFile(name.ToLower()));
                return null;
            }
            loadedObject = bundle.LoadAsset<GameObject>(name);
            // The open bundle is stored on the location's ViewLocation component so it can still
            // be reached after the object is created.
            loadedObject.GetComponent<ViewLocation>().ThisAssetBundle = bundle;
        }
        else
        {
            loadedObject = Resources.Load(path + name) as GameObject;
        }
        loadedObject.SetActive(false);
        loadedObject = GameObject.Instantiate(loadedObject);
        loadedObject.transform.SetParent(parent, false);
        UnityPoolObject tempUPO = loadedObject.GetComponent<UnityPoolObject>();
        if ( tempUPO != null )
        {
            UnityPoolManager.Instance.PushStartScene(name.ToString(), tempUPO);
            tempUPO.StartPush();
        }
        return loadedObject;
    }
    public enum eLoadSceneFromCache
    {
        Location_01,
        Location_02
    }
    public enum eNameScene
    {
        StartGame,
        GameLoading,
        Intro1,
        Intro2,
        Planets,
        Location_01_01,
        Match3Scene,
        GameEventThreeSteps
    }
    /// <summary>
    /// Each member name, plus "Controller", must match a prefab in Window/Location/. The
    /// declaration order is the load order.
    /// </summary>
    public enum eWindowNameInLocation
    {
        TaskWindow,
        WindowOptions,
        WindowTaskSelect,
        WindowForSelectObjectInTutorial,
        WindowDamper,
        WindowCreateFish,
        WindowEnterPlayerName,
        PopupWindowNewTask,
        WindowSomeTimeLater,
        WindowNeedEnergyOrResources,
        WindowChestUnlock,
        WindowTaskPanel,
        WindowDebugLevelSelector,
        WindowLocationEnd,
        WindowExit,
        WindowStartGameEventKingShell,
        WindowEpisodeEnd,
        WindowEpisodeBegin,
        WindowStartGameEventThreeSteps,
        WindowGameEventThreeStepsCongrats,
        WindowGameEventThreeStepsFail,
        WindowSelectMatch3Level,
        WindowToBeContinued,
    }
    /// <summary>
    /// Each member name, plus "Controller", must match a prefab in Window/Match3/.
    /// </summary>
    public enum eWindowNameInMatch3
    {
        WindowMatch3PreLose,
        WindowMatch3Lose,
        WindowMatch3Exit,
        WindowMatch3Reshuffle,
        WindowMatch3Goals,
        WindowMatch3PreWin,
        WindowMatch3Reward,
        WindowMatch3Win,
        WindowMatch3Charged,
        WindowMatch3EventCongrats
    }
    /// <summary>
    /// Each member name, plus "Controller", must match a prefab in Window/Common/. These windows
    /// are loaded onto whichever screen canvas is current.
    /// </summary>
    public enum eLoadCommonWindow
    {
        WindowMatch3Intro,
        WindowGameEventKingShell,
        WindowDownloadLocation,
        WindowIssuesWhenSaveFile,
        WindowShop,
    }
}
