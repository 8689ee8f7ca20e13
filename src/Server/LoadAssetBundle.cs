/*
 * Brings the local bundle cache under persistentDataPath/Assets up to date with the file list the
 * server publishes. It acts as one state of a loading state machine and replaces itself through
 * the setNewStateLoadAssetBundle callback. Load first prunes cached location files the player no
 * longer needs. A coroutine then fetches the server list, CalculateAssetBundlesToLoadFromServer
 * trims it to missing or newer files the player may use, and up to NumberOfDownloadStreams worker
 * chains pull from one shared queue, rewriting the cache list file after every saved file. When
 * the loaded count reaches the total, unlisted files are deleted and a PlayerPrefs marker records
 * the bundle version as complete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

using UnityEngine.Networking;

namespace Server
{
    /// <summary>
    /// State object driven by its owner: Initialization must run before Load, ping verdicts are
    /// checked in Update, and StopLoad halts every coroutine on the shared MonoBehaviour.
    /// </summary>
    public class LoadAssetBundle : AbstractLoadAssetBundle
    {
        #region Variables
        /// <summary>
        /// PlayerPrefs key for the server bundle version of the last fully finished update. It is
        /// cleared while a download runs, so CheckLoadConfirm allows a local start only after a
        /// complete update.
        /// </summary>
        private readonly string PlayerPrefsKey_StartedGameWithBundleFileVersion = "StartedGameWithBundleFileVersion";
        /// <summary>
        /// Максимальное количество потоков загрузки AssetBundle [1:20].
        /// </summary>
        private const int NumberOfDownloadStreams = 20;
        /// <summary>
        /// Work queue of server entries still to fetch. Workers take entries from the front, and
        /// failed entries go back on the end.
        /// </summary>
        private List<ModelLoadAssetBundle> assetBundlesToLoadFromServer = new List<ModelLoadAssetBundle>();
        /// <summary>
        /// Entries known to be on disk, both those found current in the cache and those just
        /// downloaded. The whole object is serialized into the cache list file after each download.
        /// </summary>
        private ModelCachedAssetBundles savedModelCacheAssetBundle = new ModelCachedAssetBundles();
        /// <summary>
        /// Ping watcher started in Load. Its verdicts arrive through IsActiveInternet when Update
        /// calls Check.
        /// </summary>
        private CheckPingWhileLoadingAssetBundle _checkPing = new CheckPingWhileLoadingAssetBundle();

        /// <summary>
        /// Working counters: files already present or loaded, and that number plus the files still
        /// queued. Example: 10 usable server entries with 7 of them cached gives 7 and 10, and
        /// loading finishes after three more files are saved.
        /// </summary>
        private int _countLoadElement = 0;
        private int _countAllElement = 0;
        /// <summary>
        /// Copies of the working counters taken after each saved file. UpdateLoadProgress reports
        /// them, and OnLoadAssetBundleFormServerIsComplete compares them.
        /// </summary>
        private int countLoadedElements;
        private int countAllElementsToLoad;
        /// <summary>
        /// Failure count shared by the list fetch and all download workers. Load does not reset it,
        /// so it keeps growing across RestartLoad calls on this instance.
        /// </summary>
        private int numberOfIssuesWhenLoad;
        #endregion

        #region Public methods
        public LoadAssetBundle() { }
        public override void Initialization(MonoBehaviour SupportMonoBehaviour, Action<AbstractLoadAssetBundle> SetNewStateLoadAssetBundle, Action<eStateLoad, int, int, int> UpdateLoadProgressAction)
        {
            // The base stores the MonoBehaviour and the two callbacks used throughout this class.
            base.Initialization(SupportMonoBehaviour, SetNewStateLoadAssetBundle, UpdateLoadProgressAction);

            // This is the only reset outside the success paths, so a fresh state starts with no
            // counted failures.
            numberOfIssuesWhenLoad = 0;
        }

        /// <summary>
        /// Prunes the cache of locations the player does not need, then starts the ping watcher and
        /// the server list coroutine.
        /// </summary>
        public override void Load()
        {
            // Both lists are rebuilt on each run because RestartLoad calls Load again on the same
            // instance.
            assetBundlesToLoadFromServer = new List<ModelLoadAssetBundle>();
            savedModelCacheAssetBundle = new ModelCachedAssetBundles();

            // Pruning needs the cache list and both databases. When any of them is absent, pruning
            // is skipped and only the download runs.
            if (File.Exists(Application.persistentDataPath + "/Assets/TritosAdventuresVertion") && File.Exists(Application.persistentDataPath + "/Assets/Data/user_db.bytes") && File.Exists(Application.persistentDataPath + "/Assets/Data/game_db_1.bytes"))
            {
                // The planet and timer queries below read the user database, which stays open
                // until the rewritten list is saved.
                DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect();
                
                string[] text = File.ReadAllLines(Application.persistentDataPath + "/Assets/TritosAdventuresVertion");
                string jsonText = string.Empty;
                // The file's lines are joined with no separator to rebuild the JSON text.
                ModelCachedAssetBundles cachedAssetBundles = JsonMapper.ToObject<ModelCachedAssetBundles>(string.Join(jsonText, text));

                List<ModelInfoPlanet> modelInfoPlanetList = RequestPlanet.GetAllInfoPlanets();
                bool isLocationEnable = false;

                // Walks the planets from last to first, so the first enabled planet met from the
                // end, or planet 0 when none is enabled, is kept as the current location. Example:
                // with three planets where only index 1 is enabled, index 1 is kept. Index 2 is
                // kept only if it is activated, needs unlock, or was visited recently.
                for (int i = modelInfoPlanetList.Count-1; i >=0; i--)
                {
                    bool isLoadLocation = false;

                    if (!isLocationEnable)
                    {
                        if (modelInfoPlanetList[i].location_enable || i == 0)
                        {
                            isLocationEnable = true;
                            isLoadLocation = true;
                        }
                    }
                    // Activated and unlock-pending locations are kept whatever their position.
                    if (modelInfoPlanetList[i].location_activate || modelInfoPlanetList[i].need_unlock)
                    {
                        isLoadLocation = true;
                    }

                    //С локацией связаны запросы времени последней активности
                    List<Model.ModelTimeControl> timer = TimerControlStrategy.GetAllTimeByType(eTimerControlType.time_last_activity_in_ + modelInfoPlanetList[i].location_name.ToString().ToLower());
                    // A location visited within the last day is also kept. TimeSpan.Days
                    // truncates, so a visit 23 hours ago still counts as under one day.
                    if (timer.Count > 0)
                    {
                        DateTime dataTimeTimer = DateTime.Now;
                        if (DateTime.TryParse(timer[0].start_timer, out dataTimeTimer))
                        {//дата прошла первую и вторую проверку
                            if ((DateTime.Now - dataTimeTimer).Days < 1)
                            {//разница между текущим временем и записанным в БД  меньше суток
                                isLoadLocation = true;
                            }
                        }
                    }

                    if (!isLoadLocation)
                    {
                        // The activity timer rows of a dropped location are deleted together with
                        // its files.
                        TimerControlStrategy.DeleteAllTimerByType(eTimerControlType.time_last_activity_in_ + modelInfoPlanetList[i].location_name.ToString().ToLower());

                        for (int j = 0; j < cachedAssetBundles._listAssetBundleByCache.Count; j++)
                        {
                            // Matches files under the location's "_01" folder but leaves its
                            // Characters subfolder in place.
                            if (cachedAssetBundles._listAssetBundleByCache[j].path.Contains("/" + modelInfoPlanetList[i].location_name.ToString() + "_01/"))
                            {
                                if (!cachedAssetBundles._listAssetBundleByCache[j].path.Contains("/" + modelInfoPlanetList[i].location_name.ToString() + "_01/Characters/"))
                                {
                                    Debug.LogWarning("Remove file: " + cachedAssetBundles._listAssetBundleByCache[j].path);
                                    // The file is deleted from disk only when its path resolves
                                    // inside the Assets folder, yet its entry leaves the list
                                    // either way.
                                    if (IsPathInsideAssetsFolder(cachedAssetBundles._listAssetBundleByCache[j].path))
                                    {
                                        File.Delete(Application.persistentDataPath + "/Assets" + cachedAssetBundles._listAssetBundleByCache[j].path);
                                    }
                                    cachedAssetBundles._listAssetBundleByCache.RemoveAt(j);
                                    // Steps back so the entry that shifted into slot j after
                                    // RemoveAt is not skipped.
                                    j--;
                                }
                            }
                        }
                    }
                }

                // Keeps countAllFile equal to the pruned entry count.
                cachedAssetBundles.countAllFile = cachedAssetBundles._listAssetBundleByCache.Count;

                JsonWriter finalString = new JsonWriter();
                JsonMapper.ToJson(cachedAssetBundles, finalString);

                // With append false, the pruned version replaces the cache list.
                SaveFileVersion(finalString.ToString(), false);
                DataExtractor.Instance.SQLiteDBConnectorUserDB.Disconnect();
            }
            // Both start after pruning, so the server list is compared against the pruned cache.
            _checkPing.StartPing(IsActiveInternet, supportMonoBehaviour);           
            supportMonoBehaviour.StartCoroutine(GetAssetBundlesListFromServer());
        }

        public override void StopLoad()
        {
            // Stops every coroutine on the shared behaviour, including all download workers and
            // any pending RestartLoad.
            supportMonoBehaviour.StopAllCoroutines();
            
            WebRequestController.DisposeAllWebRequest();
            _checkPing.StopPing();
        }

        /// <summary>
        /// Ping verdicts are processed only when the owner calls this.
        /// </summary>
        public override void Update()
        {
            _checkPing.Check();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Callback from the ping watcher. Both bad-network verdicts replace this state with the
        /// offline loader, and any other verdict is ignored.
        /// </summary>
        private void IsActiveInternet(CheckPingWhileLoadingAssetBundle.eStateInternet stateIsActiveInternet)
        {
            switch (stateIsActiveInternet)
            {
                case CheckPingWhileLoadingAssetBundle.eStateInternet.noInternet:
                    setNewStateLoadAssetBundle(new LoadAssetBundleWithoutInternet(CheckPingWhileLoadingAssetBundle.eStateInternet.noInternet));
                    break;
                case CheckPingWhileLoadingAssetBundle.eStateInternet.slowInternet:
                    setNewStateLoadAssetBundle(new LoadAssetBundleWithoutInternet(CheckPingWhileLoadingAssetBundle.eStateInternet.noInternet));
                    break;
            }
        }

        /// <summary>
        /// Decides whether the game may start from the existing cache without finishing an update.
        /// It returns true only when the cache list and both databases exist, the PlayerPrefs
        /// marker equals the current server bundle version, and every required location has a
        /// "/Location/&lt;name&gt;" entry in the cache list.
        /// </summary>
        private bool CheckLoadConfirm()
        {
            if (File.Exists(Application.persistentDataPath + "/Assets/TritosAdventuresVertion") && File.Exists(Application.persistentDataPath + "/Assets/Data/user_db.bytes") && File.Exists(Application.persistentDataPath + "/Assets/Data/game_db_1.bytes"))
            {
                string saveBundleFileVersion = PlayerPrefs.GetString(PlayerPrefsKey_StartedGameWithBundleFileVersion);
                // The marker is emptied while a download runs, so an interrupted update fails this
                // test.
                if (saveBundleFileVersion != string.Empty && saveBundleFileVersion == ServerController.GET_VERTION_BUNDEL_FILE)
                {
                    bool statusLoadConfirm = true;

                    string[] text = File.ReadAllLines(Application.persistentDataPath + "/Assets/TritosAdventuresVertion");
                    string jsonText = string.Empty;
                    ModelCachedAssetBundles assetBundles = JsonMapper.ToObject<ModelCachedAssetBundles>(string.Join(jsonText, text));

                    DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect();
                    DataExtractor.Instance.SQLiteDBConnectorGameDB.Connect();

                    // Both queries run while the databases are open. The returned lists are
                    // evaluated after disconnecting.
                    List<ModelInfoPlanet> allPlanets = RequestPlanet.GetInfoPlanetByNumber(eNumberLocations.Planet1);
                    List<ModelInfoLocationInGameDB> allLocation = RequestPlanet.GetAllInfoPlanetsInGameDB();

                    DataExtractor.Instance.SQLiteDBConnectorUserDB.Disconnect();
                    DataExtractor.Instance.SQLiteDBConnectorGameDB.Disconnect();

                    // An enabled planet that is also activated must have its location files
                    // cached.
                    List<ModelInfoPlanet> activePlanets = allPlanets.FindAll((ModelInfoPlanet item) => item.location_enable == true);
                    foreach (ModelInfoPlanet model in activePlanets)
                    {
                        bool isLocationFolderFind = assetBundles._listAssetBundleByCache.Exists((ModelLoadAssetBundle item) => item.path.Contains("/Location/" + model.location_name.ToString().ToLower()));
                        if (model.location_activate && !isLocationFolderFind)
                        {
                            statusLoadConfirm = false;
                        }
                    }

                    // A planet that needs unlock must have its files cached only if the game
                    // database knows that location.
                    List<ModelInfoPlanet> unlockedPlanets = allPlanets.FindAll((ModelInfoPlanet item) => item.need_unlock == true);
                    foreach (ModelInfoPlanet model in unlockedPlanets)
                    {
                        bool isLocationFolderFind = assetBundles._listAssetBundleByCache.Exists((ModelLoadAssetBundle item) => item.path.Contains("/Location/" + model.location_name.ToString().ToLower()));
                        bool isLocationFind = allLocation.Exists((ModelInfoLocationInGameDB item) => item.name_location == model.location_name.ToString());
                        if (!isLocationFolderFind && isLocationFind)
                        {
                            statusLoadConfirm = false;
                        }
                    }

                    if (statusLoadConfirm)
                    {
                        Debug.LogWarning("[LoadAssetBundle:CheckLoadConfirm]: Allowed to start game without loading assets.");
                    }

                    return statusLoadConfirm;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Callers run StopLoad before starting this, because StopAllCoroutines would otherwise
        /// cancel this delay too.
        /// </summary>
        private IEnumerator RestartLoad(float timeDelay)
        {
            yield return new WaitForSeconds(timeDelay);
            Load();
        }

        #region GetAssetBundlesListFromServer
        /// <summary>
        /// Downloads the server's file list with a six-second stall limit and branches on the
        /// reply. Special text replies, network failures and a parsable list each lead to a
        /// different next state.
        /// </summary>
        private IEnumerator GetAssetBundlesListFromServer()
        {
            string urlAssetBundle = ServerController.GetURLMapAssetBundle();

            FileDownloadStatus fileDownloadStatus = new FileDownloadStatus();
            yield return supportMonoBehaviour.StartCoroutine(LoadFileFromServer(fileDownloadStatus, urlAssetBundle, 6, "map"));

            // Two plain-text replies are handled before any error check. A forbidden update falls
            // back to the local cache or the no-server state, and a required client update hands
            // over to the old-build state.
            if (fileDownloadStatus.webRequest.downloadHandler.text == "UPDATE_FORBIDDEN")
            {
                Debug.LogError("[LoadAssetBundle:GetAssetBundlesListFromServer]: UPDATE_FORBIDDEN");
                if (CheckLoadConfirm())
                {
                    StopLoad();
                    UpdateLoadProgress(eStateLoad.localLoad, 0);
                }
                else
                {
                    UpdateLoadProgress(eStateLoad.stop, 0);
                    setNewStateLoadAssetBundle(new LoadAssetBundleNoConnectedServer());
                }
            }
            else if (fileDownloadStatus.webRequest.downloadHandler.text == "CLIENT_UPDATE_REQUIRED")
            {
                UpdateLoadProgress(eStateLoad.stop, 0);
                setNewStateLoadAssetBundle(new LoadAssetBundleIfBuildVertionOld());
            }
            else if (!string.IsNullOrEmpty(fileDownloadStatus.webRequest.error) || fileDownloadStatus.requestTimeOut || fileDownloadStatus.internetReachabilityIssues)
            {
                // Example of the threshold: the first failed fetch restarts Load after a delay.
                // The second failed fetch, counted across the restart, stops retrying and chooses
                // between a local start and an error state.
                numberOfIssuesWhenLoad++;

                if (numberOfIssuesWhenLoad >= 2)
                {
                    numberOfIssuesWhenLoad = 0;
                    if (CheckLoadConfirm())
                    {
                        StopLoad();
                        UpdateLoadProgress(eStateLoad.localLoad, 0);
                    }
                    else
                    {
                        SelectStateLoadAssetBundle(eLoadAssetBundleType.LoadAssetBundleNoConnectedServer, eLoadAssetBundleType.LoadAssetBundleWithoutInternet_NoInternet);
                    }
                }
                else if (fileDownloadStatus.webRequest.error == "Cannot connect to destination host")
                {
                    // A refused connection waits three seconds before retrying; other failures
                    // wait one second.
                    StopLoad();
                    supportMonoBehaviour.StartCoroutine(RestartLoad(3f));
                }
                else if (fileDownloadStatus.requestTimeOut)
                {
                    StopLoad();
                    supportMonoBehaviour.StartCoroutine(RestartLoad(1f));
                }
                else
                {
                    StopLoad();
                    supportMonoBehaviour.StartCoroutine(RestartLoad(1f));
                }
            }
            else
            {
                try
                {
                    // A good reply clears earlier failures.
                    numberOfIssuesWhenLoad = 0;
                    assetBundlesToLoadFromServer = JsonMapper.ToObject<List<ModelLoadAssetBundle>>(fileDownloadStatus.webRequest.downloadHandler.text);
                    // Trims the parsed list in place and sets the working counters.
                    CalculateAssetBundlesToLoadFromServer(ref assetBundlesToLoadFromServer);

                    if (assetBundlesToLoadFromServer.Count != 0)
                    {
                        // The completion marker is cleared before any file is written.
                        // CheckLoadConfirm then refuses a local start until
                        // OnLoadAssetBundleFormServerIsComplete sets the marker again.
                        PlayerPrefs.SetString(PlayerPrefsKey_StartedGameWithBundleFileVersion, string.Empty);

                        // Starts up to twenty worker chains. With fewer queued entries, the extra
                        // calls find the queue empty and do nothing.
                        for (int i = 0; i < NumberOfDownloadStreams; i++)
                        {
                            LoadUpdatedAssetBundleFormServer();
                        }
                    }
                    else
                    {
                        // Nothing needs fetching, so the cache already matches this bundle
                        // version.
                        PlayerPrefs.SetString(PlayerPrefsKey_StartedGameWithBundleFileVersion, ServerController.GET_VERTION_BUNDEL_FILE);

                        UpdateLoadProgress(eStateLoad.localLoad, 0);
                    }
                }
                catch (Exception exception)
                {
                    // A parse error or an exception thrown during trimming ends up here and is
                    // handled like a forbidden update.
                    Debug.LogError("[LoadAssetBundle:GetAssetBundlesListFromServer]: Error in try-catch block: " + exception);
                    if (CheckLoadConfirm())
                    {
                        StopLoad();
                        UpdateLoadProgress(eStateLoad.localLoad, 0);
                    }
                    else
                    {
                        UpdateLoadProgress(eStateLoad.stop, 0);
                        setNewStateLoadAssetBundle(new LoadAssetBundleNoConnectedServer());
                    }
                }
            }

            // Runs on every branch, after the reply text has been read.
            WebRequestController.DisposeWebRequest(fileDownloadStatus.webRequest);
        }
        #endregion

        #region LoadAssetBundleFormServer
        /// <summary>
        /// Takes one entry from the front of the queue and starts a worker for it. An empty queue
        /// ends that worker chain.
        /// </summary>
        private void LoadUpdatedAssetBundleFormServer()
        {
            if (assetBundlesToLoadFromServer.Count > 0)
            {
                ModelLoadAssetBundle bundle = assetBundlesToLoadFromServer[0];
                assetBundlesToLoadFromServer.RemoveAt(0);
                supportMonoBehaviour.StartCoroutine(LoadAssetBundleFormServer(bundle));
            }
        }

        /// <summary>
        /// Downloads one file, saves it at its relative path under persistentDataPath/Assets,
        /// records it in the cache list and starts the next file, which keeps the number of chains
        /// steady.
        /// </summary>
        private IEnumerator LoadAssetBundleFormServer(ModelLoadAssetBundle bundle)
        {
            FileDownloadStatus fileDownloadStatus = new FileDownloadStatus();
            yield return supportMonoBehaviour.StartCoroutine(LoadFileFromServer(fileDownloadStatus, ServerController.GetURLAssetBundle(bundle.path), 6, "file"));

            // A failed download goes back on the end of the queue, so it is retried after the
            // others.
            if (!string.IsNullOrEmpty(fileDownloadStatus.webRequest.error) || fileDownloadStatus.requestTimeOut || fileDownloadStatus.internetReachabilityIssues)
            {
                numberOfIssuesWhenLoad++;
                assetBundlesToLoadFromServer.Add(bundle);

                // File failures share the counter with the list fetch, and up to 40 are tolerated
                // before giving up.
                if (numberOfIssuesWhenLoad >= 40)
                {
                    numberOfIssuesWhenLoad = 0;
                    if (CheckLoadConfirm())
                    {
                        StopLoad();
                        UpdateLoadProgress(eStateLoad.localLoad, 0);
                    }
                    else
                    {
                        SelectStateLoadAssetBundle(eLoadAssetBundleType.LoadAssetBundleWithoutInternet_SlowInternet, eLoadAssetBundleType.LoadAssetBundleWithoutInternet_NoInternet);
                    }

                }
                else if (fileDownloadStatus.webRequest.error == "Cannot connect to destination host")
                {
                    StopLoad();
                    supportMonoBehaviour.StartCoroutine(RestartLoad(3f));
                }
                else if (fileDownloadStatus.requestTimeOut)
                {
                    // After a timeout or any other error, this chain moves on to the next queued
                    // entry instead of restarting.
                    LoadUpdatedAssetBundleFormServer();
                }
                else
                {
                    LoadUpdatedAssetBundleFormServer();
                }
            }
            else
            {
                bool successSaveFile = true;

                // The path check runs first, so CreateDirectory only sees paths that resolve
                // inside Assets.
                successSaveFile = IsPathInsideAssetsFolder(bundle.path) && CreateDirectory(bundle.path);
                if (successSaveFile)
                {
                    byte[] assetBundleData = fileDownloadStatus.webRequest.downloadHandler.data;
                    try
                    {
                        // FileMode.Create replaces any older copy of the file.
                        FileStream fileStream = new FileStream(Application.persistentDataPath + "/Assets" + bundle.path, FileMode.Create, FileAccess.Write);
                        fileStream.Write(assetBundleData, 0, assetBundleData.Length);
                        fileStream.Close();
                    }
                    catch (IOException exception)
                    {
                        Debug.LogError("[LoadAssetBundle:LoadAssetBundleFormServer]: IOException in try-catch block: " + exception);
                        successSaveFile = false;
                    }
                    catch (Exception exception)
                    {
                        Debug.LogError("[LoadAssetBundle:LoadAssetBundleFormServer]: Error in try-catch block: " + exception);
                        successSaveFile = false;
                    }
                }

                //сохранить информацию о закачанном файле
                if (successSaveFile)
                {
                    savedModelCacheAssetBundle._listAssetBundleByCache.Add(bundle);
                    // countAllFile is set to the total for this update, not to the list length.
                    savedModelCacheAssetBundle.countAllFile = _countAllElement;

                    JsonWriter finalString = new JsonWriter();
                    JsonMapper.ToJson(savedModelCacheAssetBundle, finalString);

                    // The whole list is rewritten after each file, so if loading stops midway the
                    // cache list on disk still names every file saved so far.
                    successSaveFile = successSaveFile && SaveFileVersion(finalString.ToString(), false);
                }

                //запустить загрузку следующего блока с сервера
                if (successSaveFile)
                {
                    // The next download starts before progress is reported, so this chain
                    // continues even when this was the final file.
                    LoadUpdatedAssetBundleFormServer();

                    _countLoadElement++;
                    countLoadedElements = _countLoadElement;
                    countAllElementsToLoad = _countAllElement;
                    OnLoadAssetBundleFormServerIsComplete();
                }
                else
                {
                    // A save failure requeues the entry and hands over to the save-error state.
                    numberOfIssuesWhenLoad++;
                    assetBundlesToLoadFromServer.Add(bundle);
                    setNewStateLoadAssetBundle(new LoadAssetBundleIssuesWhenSaveFile());
                }
            }

            // Disposed on both branches, after the data has been read.
            WebRequestController.DisposeWebRequest(fileDownloadStatus.webRequest);
        }
        #endregion

        #region Utils

        /// <summary>
        /// Проверить и загрузить из кэша AssetBundle архивы которые более старые чем в репозитории.
        /// </summary>
        /// <param name="assetBundlesInServer"></param>
        private void CalculateAssetBundlesToLoadFromServer(ref List<ModelLoadAssetBundle> assetBundlesInServer)
        {
            // Drops null entries and any entry whose path would resolve outside Assets, before
            // anything else uses the paths.
            int countOutsideAssetsFolder = assetBundlesInServer.RemoveAll((ModelLoadAssetBundle item) => item == null || !IsPathInsideAssetsFolder(item.path));
            if (countOutsideAssetsFolder > 0)
            {
                Debug.LogError("[LoadAssetBundle:CalculateAssetBundlesToLoadFromServer]: Skipped " + countOutsideAssetsFolder + " entries with path outside Assets folder.");
            }
            //проверка на то есть ли в кеше уже загруженные файлы, если есть то их не качаем
            if (File.Exists(Application.persistentDataPath + "/Assets/TritosAdventuresVertion"))
            {
                string[] text = File.ReadAllLines(Application.persistentDataPath + "/Assets/TritosAdventuresVertion");
                string jsonText = string.Empty;
                ModelCachedAssetBundles assetBundles = JsonMapper.ToObject<ModelCachedAssetBundles>(string.Join(jsonText, text));

                // An entry already cached with the same or a newer version is removed from the
                // queue and carried into the saved list as present. Example: server version 3
                // against cached version 3 is skipped; server version 4 against cached version 3
                // stays queued.
                for (int i = 0; i < assetBundlesInServer.Count; i++)
                {
                    ModelLoadAssetBundle model = assetBundlesInServer[i];
                    ModelLoadAssetBundle model1 = assetBundles._listAssetBundleByCache.Find((x) => x.path == model.path);
                    if (model1 != null && model.version <= model1.version)
                    {
                        assetBundlesInServer.Remove(model);
                        savedModelCacheAssetBundle._listAssetBundleByCache.Add(model);
                        // Steps back after Remove because the list has shifted.
                        i--;
                    }
                }
            }
            // With a user database, the list is trimmed by planet state in three passes. Without
            // one, it is trimmed by whether an older database exists.
            if (File.Exists(Application.persistentDataPath + "/Assets/Data/user_db.bytes"))
            {
                DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect();

                List<ModelInfoPlanet> modelInfoPlanetList = RequestPlanet.GetAllInfoPlanets();
                //отменяем загрузку ассет бандлов с локациями которые закрыты на открытие и доступ
                for (int i = 0; i < modelInfoPlanetList.Count; i++)
                {
                    bool isLoadLocation = false;
                    // The first location is always kept, as are enabled and unlock-pending ones.
                    if (modelInfoPlanetList[i].location_enable || modelInfoPlanetList[i].need_unlock || modelInfoPlanetList[i].location_name.ToString() == eLoadLocation.Location_01.ToString())
                    {
                        Debug.Log("---- isLoadLocation 1 " + modelInfoPlanetList[i].location_name);
                        isLoadLocation = true;
                    }
                    if (i != 0)
                    {
                        // A planet is also kept when the previous planet's progress is above 70;
                        // exactly 70 is not enough.
                        if (modelInfoPlanetList[i - 1].progress > 70)
                        {//Для ускорения загрузки исключаем те планеты, которые еще не доступы.
                            isLoadLocation = true;
                        }
                    }

                    if (!isLoadLocation)
                    {//фикс - !!!! Этот порядок менять нельзя. Тут вначале удаляем результат фикса в 43ак а далее удаляем закрытые локации.
                        for (int j = 0; j < assetBundlesInServer.Count; j++)
                        {
                            // Matches any path containing the location name followed by "_01".
                            if (assetBundlesInServer[j].path.Contains((modelInfoPlanetList[i].location_name + "_01").ToString()))
                            {
                                assetBundlesInServer.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }

                foreach (eLoadLocation numberLocation in Enum.GetValues(typeof(eLoadLocation)))
                {
                    // The first 11 characters of each enum name give the planet's location name.
                    // Example: Location_02_01 yields "Location_02". An enum name shorter than 11
                    // characters would make Substring throw, and the caller's catch block would
                    // handle it.
                    string nameLocation = numberLocation.ToString().Substring(0, 11);

                    ModelInfoPlanet modelInfoPlanet = modelInfoPlanetList.Find((x) => x.location_name.ToString() == nameLocation);
                    // A location with no planet row is removed entirely, matched by its full enum
                    // name.
                    if (modelInfoPlanet == null)
                    {
                        for (int j = 0; j < assetBundlesInServer.Count; j++)
                        {
                            if (assetBundlesInServer[j].path.Contains(numberLocation.ToString()))
                            {
                                assetBundlesInServer.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }

                //загружаем только активную локацию
                bool isLocationEnable = false;

                // Applies the same rule as the pruning in Load, so the download set matches what
                // Load kept.
                for (int i = modelInfoPlanetList.Count - 1; i >= 0; i--)
                {
                    bool isLoadLocation = false;

                    if (!isLocationEnable)
                    {
                        if (modelInfoPlanetList[i].location_enable || i == 0)
                        {
                            isLocationEnable = true;
                            isLoadLocation = true;
                        }
                    }
                    if (modelInfoPlanetList[i].location_activate || modelInfoPlanetList[i].need_unlock)
                    {
                        isLoadLocation = true;
                    }

                    // A location whose main folder is already in the saved list stays loadable, so
                    // its updates are still fetched.
                    if (savedModelCacheAssetBundle._listAssetBundleByCache.Exists((ModelLoadAssetBundle item) => item.path.Contains(modelInfoPlanetList[i].location_name.ToString() + "_01/Location/" + modelInfoPlanetList[i].location_name.ToString().ToLower())))
                    {
                        isLoadLocation = true;
                    }

                    if (!isLoadLocation)
                    {
                        for (int j = 0; j < assetBundlesInServer.Count; j++)
                        {
                            if (assetBundlesInServer[j].path.Contains("/" + modelInfoPlanetList[i].location_name.ToString() + "_01/"))
                            {
                                if (!assetBundlesInServer[j].path.Contains("/" + modelInfoPlanetList[i].location_name.ToString() + "_01/Characters/"))
                                {
                                    assetBundlesInServer.RemoveAt(j);
                                    j--;
                                }
                            }
                        }
                    }
                }

                DataExtractor.Instance.SQLiteDBConnectorUserDB.Disconnect();
            }
            else
            {
                // Without a user database, new players get only the first location. Players who
                // have an older database also keep the second and third locations.
                if (!File.Exists(Application.persistentDataPath + "/Assets/Data/old_user_db.bytes"))
                {//Для новых игроков убираем все локации
                    foreach (eLoadLocation numberLocation in Enum.GetValues(typeof(eLoadLocation)))
                    {
                        if (numberLocation == eLoadLocation.Location_01)
                        {
                            continue;
                        }

                        for (int j = 0; j < assetBundlesInServer.Count; j++)
                        {
                            if (assetBundlesInServer[j].path.Contains(numberLocation.ToString()))
                            {
                                assetBundlesInServer.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }
                else
                {//для пользователей с старыми базами данных оставляем 1,2 и 3 локацию
                    foreach (eLoadLocation numberLocation in Enum.GetValues(typeof(eLoadLocation)))
                    {
                        if (numberLocation == eLoadLocation.Location_01 || numberLocation == eLoadLocation.Location_02_01 || numberLocation == eLoadLocation.Location_03_01)
                        {
                            continue;
                        }

                        for (int j = 0; j < assetBundlesInServer.Count; j++)
                        {
                            if (assetBundlesInServer[j].path.Contains(numberLocation.ToString()))
                            {
                                assetBundlesInServer.RemoveAt(j);
                                j--;
                            }
                        }
                    }
                }
            }

            //Убираем из очереди user_db.bytes, если он уже есть в кэше.
            int indexSavedModelCacheAssetBundle = savedModelCacheAssetBundle._listAssetBundleByCache.FindIndex((ModelLoadAssetBundle item) => item.path.Contains("/Data/user_db.bytes"));
            // Looks for the queued user_db.bytes entry.
            int indexAssetBundlesToLoadFromServer = assetBundlesInServer.FindIndex((ModelLoadAssetBundle item) => item.path.Contains("/Data/user_db.bytes"));
            // The queued user_db.bytes is dropped only when a copy already exists on disk, so
            // the player's existing database is not overwritten; it stays listed in the saved list.
            if (indexAssetBundlesToLoadFromServer != -1 && File.Exists(Application.persistentDataPath + "/Assets/Data/user_db.bytes"))
            {
                // Avoids listing the database twice in the saved list.
                if (indexSavedModelCacheAssetBundle == -1)
                {
                    savedModelCacheAssetBundle._listAssetBundleByCache.Add(assetBundlesInServer[indexAssetBundlesToLoadFromServer]);
                }
                assetBundlesInServer.RemoveAt(indexAssetBundlesToLoadFromServer);
                Debug.LogError("[LoadAssetBundle:CalculateAssetBundlesToLoadFromServer]: Need update user_db.bytes.");
            }

            // These counts set the progress range, and files kept from the cache count as already
            // loaded.
            _countLoadElement = savedModelCacheAssetBundle._listAssetBundleByCache.Count;
            _countAllElement = assetBundlesInServer.Count + savedModelCacheAssetBundle._listAssetBundleByCache.Count;
        }

        /// <summary>
        /// localLoad and successLoad report a finished 1 of 1, while loadFromServer and stop report
        /// the copied counters.
        /// </summary>
        private void UpdateLoadProgress(eStateLoad loadState, int idInfo = 0)
        {
            switch (loadState)
            {
                case eStateLoad.localLoad:
                    updateLoadProgress(eStateLoad.localLoad, 1, 1, idInfo);
                    break;
                case eStateLoad.loadFromServer:
                    updateLoadProgress(eStateLoad.loadFromServer, countLoadedElements, countAllElementsToLoad, idInfo);
                    break;
                case eStateLoad.stop:
                    updateLoadProgress(eStateLoad.stop, countLoadedElements, countAllElementsToLoad, idInfo);
                    break;
                case eStateLoad.successLoad:
                    updateLoadProgress(eStateLoad.successLoad, 1, 1, idInfo);
                    break;
                default:
                    Debug.LogError("[LoadAssetBundle:UpdateLoadProgress]: No switch-case block for " + loadState);
                    break;
            }
        }

        /// <summary>
        /// Called after each saved file. Intermediate calls report progress; the final one cleans
        /// the cache and sets the completion marker.
        /// </summary>
        private void OnLoadAssetBundleFormServerIsComplete()
        {
            if (countLoadedElements == countAllElementsToLoad)
            {
                int idInfo = 0;//0 NoDeleteFile

                // ObjectsManager's paths are treated as absolute paths. Stripping the
                // persistentDataPath prefix turns them into the list's relative form for
                // comparison.
                ObjectsManager.FindAllPathFileForAssetBundle();
                List<string> pathFileInCash = ObjectsManager.GetAllPathFile();
                if (File.Exists(Application.persistentDataPath + "/Assets/TritosAdventuresVertion"))
                {
                    string[] text = File.ReadAllLines(Application.persistentDataPath + "/Assets/TritosAdventuresVertion");
                    string jsonText = string.Empty;
                    ModelCachedAssetBundles assetBundles = JsonMapper.ToObject<ModelCachedAssetBundles>(string.Join(jsonText, text));

                    for (int i = 0; i < pathFileInCash.Count; i++)
                    {
                        string deleteFilePat = pathFileInCash[i];
                        deleteFilePat = deleteFilePat.Replace(Application.persistentDataPath + "/Assets", string.Empty);
                        // Backslashes become forward slashes so Windows-style paths match list
                        // entries.
                        deleteFilePat = deleteFilePat.Replace("\\", "/");
                        deleteFilePat = deleteFilePat.Replace("\"", "/");

                        bool isNotDelete = false;
                        // The cache list file and my_icon.png are never deleted, even though they
                        // are not list entries.
                        if (pathFileInCash[i].Contains("/Assets/TritosAdventuresVertion"))
                        {
                            isNotDelete = true;
                        }
                        if (pathFileInCash[i].Contains("/Assets/my_icon.png"))
                        {
                            isNotDelete = true;
                        }
                        // True here means the file is listed and must be kept.
                        bool isDelete = assetBundles._listAssetBundleByCache.Exists(item => item.path == deleteFilePat);
                        if (!isNotDelete && !isDelete)
                        {
                            // A value of 1 tells the progress listener that at least one file was
                            // removed.
                            idInfo = 1;//1 InfoDeleteFile
                            Debug.Log("[LoadAssetBundle:OnLoadAssetBundleFormServerIsComplete]: Delete unversioned file: " + pathFileInCash[i]);
                            File.Delete(pathFileInCash[i]);
                        }
                    }
                }
                else
                {
                    Debug.LogError("[LoadAssetBundle:OnLoadAssetBundleFormServerIsComplete]: No Version file.");
                }


                // Set only after a complete download, which lets CheckLoadConfirm succeed again.
                PlayerPrefs.SetString(PlayerPrefsKey_StartedGameWithBundleFileVersion, ServerController.GET_VERTION_BUNDEL_FILE);

                UpdateLoadProgress(eStateLoad.successLoad, idInfo);
            }
            else
            {
                UpdateLoadProgress(eStateLoad.loadFromServer);
            }
        }

        /// <summary>
        /// Reports a stop, then picks the first state when the device reports LAN or carrier
        /// reachability and the second state otherwise.
        /// </summary>
        private void SelectStateLoadAssetBundle(eLoadAssetBundleType variantWhenConnectedToNetwork, eLoadAssetBundleType variantWhenNotConnectedToNetwork)
        {
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                UpdateLoadProgress(eStateLoad.stop);
                SetNewStateLoadAssetBundle(variantWhenConnectedToNetwork);
            }
            else
            {
                UpdateLoadProgress(eStateLoad.stop);
                SetNewStateLoadAssetBundle(variantWhenNotConnectedToNetwork);
            }
        }

        /// <summary>
        /// Maps a state enum value to a new state object and hands it to the owner through the
        /// callback.
        /// </summary>
        private void SetNewStateLoadAssetBundle(eLoadAssetBundleType type)
        {
            switch (type)
            {
                case eLoadAssetBundleType.LoadAssetBundle:
                    setNewStateLoadAssetBundle(new LoadAssetBundle());
                    break;
                case eLoadAssetBundleType.LoadAssetBundleIfBuildVertionOld:
                    setNewStateLoadAssetBundle(new LoadAssetBundleIfBuildVertionOld());
                    break;
                case eLoadAssetBundleType.LoadAssetBundleNoConnectedServer:
                    setNewStateLoadAssetBundle(new LoadAssetBundleNoConnectedServer());
                    break;
                case eLoadAssetBundleType.LoadAssetBundleWithoutInternet_NoInternet:
                    setNewStateLoadAssetBundle(new LoadAssetBundleWithoutInternet(CheckPingWhileLoadingAssetBundle.eStateInternet.noInternet));
                    break;
                case eLoadAssetBundleType.LoadAssetBundleWithoutInternet_SlowInternet:
                    setNewStateLoadAssetBundle(new LoadAssetBundleWithoutInternet(CheckPingWhileLoadingAssetBundle.eStateInternet.noInternet));
                    break;
            }
        }

        /// <summary>
        /// Sends one GET request and waits frame by frame. It stores the request, plus any timeout
        /// or no-network flag, in fileDownloadStatus for the caller to read. timeLimit bounds the
        /// time without new bytes, not the total time.
        /// </summary>
        private IEnumerator LoadFileFromServer(FileDownloadStatus fileDownloadStatus, string URL, float timeLimit, string fileInfo)
        {
            bool needRestartLoad = false;
            float sumDeltaTime = 0;
            float deltaTime = Time.time;
            ulong downloadetBytes = 0;

            UnityWebRequest www = WebRequestController.CreateWebRequestGET(URL);
            fileDownloadStatus.webRequest = www;

            // With no reachability, the request is created but never sent, and only the flag is
            // set.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                fileDownloadStatus.webRequest.SendWebRequest();
                while (!fileDownloadStatus.webRequest.isDone && !needRestartLoad)
                {
                    yield return null;
                    // Анализ загружаемых данных! Если через timeLimit секунд не было загружено новых байт - время вышло!
                    if (downloadetBytes == fileDownloadStatus.webRequest.downloadedBytes)
                    {
                        // Frame time is added only while the byte count is unchanged, and any new
                        // bytes reset the sum. Example: with timeLimit 6, half-second frames and
                        // no data, the twelfth stalled frame brings the sum to 6 and the
                        // thirteenth passes it.
                        sumDeltaTime += Time.time - deltaTime;
                    }
                    else
                    {
                        sumDeltaTime = 0;
                    }

                    if (sumDeltaTime > timeLimit)
                    {
                        // Leaves the loop before the request finishes, and the caller sees
                        // requestTimeOut.
                        needRestartLoad = true;
                        fileDownloadStatus.requestTimeOut = true;
                        Debug.LogError("[LoadAssetBundle:LoadFileFromServer]: Passed the time limit when download " + fileInfo + ". Restart download");
                    }

                    // Remembered for the next frame's comparison.
                    downloadetBytes = fileDownloadStatus.webRequest.downloadedBytes;
                    deltaTime = Time.time;
                }

                // Проверяем на наличие ошибок.
                if (!string.IsNullOrEmpty(fileDownloadStatus.webRequest.error))
                {
                    Debug.LogError("[LoadAssetBundle:LoadFileFromServer]: Error " + fileDownloadStatus.webRequest.error + ". When load " + fileDownloadStatus.webRequest.url);
                }
            }
            else
            {
                fileDownloadStatus.internetReachabilityIssues = true;
            }
        }

        /// <summary>
        /// Writes the cache list file, replacing it when append is false. On any exception it logs
        /// and returns false.
        /// </summary>
        private bool SaveFileVersion(string text, bool append)
        {
            bool successSaveFile = true;
            try
            {
                StreamWriter writer = new StreamWriter(Application.persistentDataPath + "/Assets/TritosAdventuresVertion", append);
                writer.WriteLine(text);
                writer.Close();
            }
            catch (IOException exception)
            {
                Debug.LogError("[LoadAssetBundle:SaveFileVersion]: IOException in try-catch block: " + exception);
                successSaveFile = false;
            }
            catch (Exception exception)
            {
                Debug.LogError("[LoadAssetBundle:SaveFileVersion]: Error in try-catch block: " + exception);
                successSaveFile = false;
            }
            return successSaveFile;
        }

        /// <summary>
        /// Resolves the relative path against the Assets folder, which applies any ".." segments,
        /// and accepts it only if it lands strictly inside that folder. Example:
        /// "/Location/a.bundle" passes, while "/../x" and "x" (which becomes "Assetsx") fail.
        /// Invalid characters throw, which also yields false.
        /// </summary>
        private static bool IsPathInsideAssetsFolder(string assetPath)
        {
            try
            {
                // Trailing separators are trimmed so the separator added below is not doubled.
                string assetsFolder = Path.GetFullPath(Application.persistentDataPath + "/Assets").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                string fullPath = Path.GetFullPath(Application.persistentDataPath + "/Assets" + assetPath);
                // Requiring the separator rejects the Assets folder itself and sibling folders
                // whose names start with "Assets".
                return fullPath.StartsWith(assetsFolder + Path.DirectorySeparatorChar, StringComparison.Ordinal);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the folder that will hold assetPath. Example: "/Location/a/b.bundle" splits into
        /// "", "Location", "a" and "b.bundle". Blanking the last part and rejoining gives
        /// "/Location/a/", and dropping the final slash leaves "/Location/a".
        /// </summary>
        private bool CreateDirectory(string assetPath)
        {
            bool successSaveFile = true;
            //создаем папку 
            string[] pathFragments = assetPath.Split('/');
            pathFragments[pathFragments.Length - 1] = string.Empty;
            string path = string.Join("/", pathFragments);

            // With a leading slash, the joined string ends in a slash to drop; "/b" becomes "",
            // which is the Assets folder itself.
            path = path.Substring(0, path.Length - 1);

            try
            {
                // An existing folder is left as it is. Failures are logged and reported as false.
                if (!Directory.Exists(Application.persistentDataPath + "/Assets" + path))
                {
                    Directory.CreateDirectory(Application.persistentDataPath + "/Assets" + path);
                }
            }
            catch (IOException exception)
            {
                Debug.LogError("[LoadAssetBundle:CreateDirectory]: IOException in try-catch block: " + exception);
                successSaveFile = false;
            }
            catch (Exception exception)
            {
                Debug.LogError("[LoadAssetBundle:CreateDirectory]: Exception in try-catch block: " + exception);
                successSaveFile = false;
            }

            return successSaveFile;
        }
        #endregion
        #endregion
    }
}
