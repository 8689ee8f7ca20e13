/*
 * Keeps one persistent instance that moves the game between scenes behind a fading loading screen.
 * LoadSceneManager prepares the screen and fades cgScreenEnterGame in, then DelayLoadNewScene
 * disables or unloads the location manager, passes through IntermediateLoadingScene for the four
 * main scenes and loads the target asynchronously. OnEnableNewSceneDissolvingScreenImage is the
 * closing half: it runs an optional coroutine, fades the screen out and fires OnFinishHide once.
 * Both fades go onto the one DOTween sequence made in Start, so Start must have run before either
 * call. The class also records app pause time, wipes saved progress and restarts the game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using AudioSystem;
using World;
using UnityEngine.UI;

//Класс отвечает за переключение игровых сцен.
public class GameManager : MonoBehaviour 
{
	/// <summary>
	/// Coroutine step type; OnLoadLocationDelegate can chain several, and InvokeIEnumeratorDelegate
	/// runs them one after another.
	/// </summary>
	public delegate IEnumerator IEnumeratorDelegate();

	public IEnumeratorDelegate OnLoadLocationDelegate;

	/// <summary>
	/// One-shot hook: DelayLoadNewScene calls it right before the target scene starts loading, then
	/// clears it, so it must be set again for each scene change.
	/// </summary>
	public Action OnShowLoading;

	public CanvasGroup cgScreenEnterGame;

	/// <summary>
	/// One-shot hook fired when the fade-out completes, then cleared.
	/// </summary>
	public Action OnFinishHide;

	public static List<string> GetAllNotification { get; set; }

	public Canvas GetCanvasGameManager
	{
		get{ return _canvas; }
	}

	private Dictionary<WorldConstance.Currency, int> _getInfoDeficitResourcess = new Dictionary<WorldConstance.Currency, int>();

	public Dictionary<WorldConstance.Currency, int> GetInfoDeficitResourcess
	{
		get
		{
			// Only in Location_01_01 is GetDeficit called on the task panel view first; its return
			// value is discarded, and the stored dictionary is returned in every scene.
			if (SceneManager.GetActiveScene().name == LoadWindowManager.eNameScene.Location_01_01.ToString ())
			{
				UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(
					LoadWindowManager.eWindowNameInLocation.WindowTaskPanel).GetViewWindow<ViewWindowTaskPanel>().GetDeficit();
			}

			return _getInfoDeficitResourcess;
		}

		set
		{
			_getInfoDeficitResourcess = value;
		}
	}

	public static int StartSession
	{
		get { return _startSession; }
		set { _startSession = value; }
	}

	public GameVersion GetGameVersion
	{
		get{ return gameVersion; }
	}

	/// <summary>
	/// DelayLoadNewScene clears this before loading IntermediateLoadingScene and waits until
	/// IntermediateLoadingSceneScript.Start sets it back to true.
	/// </summary>
	public bool IntermediateLoadingSceneLoaded
	{
		get{ return intermediateLoadingSceneLoaded; }
		set{ intermediateLoadingSceneLoaded = value;  }
	}

	public TaskDeficitManager TaskDeficitManager{ get; private set;}

	public Texture2D BacgroundMatch3Texture
	{
		get{ return m_bacgroundMatch3Texture; }
		set{ m_bacgroundMatch3Texture = value; }
	}

	private static GameManager _instance;

	[SerializeField]
	private Canvas _canvas;

	[SerializeField]
	private GameVersion gameVersion;

    [SerializeField]
    private LocationManager _locatioinManager;

	[SerializeField]
	private GameObject ScreenEnterGame;

	private GameObject m_GOLoadingWithOcty;

	[SerializeField]
	private GameObject standardLoadingTips;

	[SerializeField]
	private GameObject variableLoadingTips;

	[SerializeField]
	private Text m_TextLoading;

	private ViewSplashScreen viewStartGame;

	private ViewMatch3Game		viewMatch3Game;

	[SerializeField]
	private Texture2D			m_bacgroundMatch3Texture;

	private ViewGameEventThreeSteps m_ViewGameEventThreeSteps;

	[SerializeField]
	public TimeLoadCounter timeLoadCounter;

	private Sequence sequence;

	public static GameManager Instance {
		get 
		{
			// Lazy creation from the Managers/GameManager prefab; Instantiate runs Awake at once,
			// which already registers the copy, so the assignment below stores the same component.
			if (_instance == null) {
				GameObject go = Instantiate(Resources.Load("Managers/GameManager")) as GameObject;
				go.name = "GameManager";
                _instance = go.GetComponent<GameManager>();
            }
			return _instance;
		}
		private set
		{
			_instance = value;
		}
	}

	[SerializeField]
	private GameObject debugConsolePrefab;

	public static eRuntimePlatform GetPlatform
	{
		get
		{
			return eRuntimePlatform.WINDOWS_EDITOR;
		}
	}

	public static bool IsWebPlatform
	{
		get
		{
			return GetPlatform == eRuntimePlatform.WebGL;
		}
	}

	[HideInInspector]
	public bool needShowWindowNoMoreLife;
	private bool intermediateLoadingSceneLoaded;

	private int m_CurrentAnimatedDotIndex = 0;
	private AsyncOperation m_SceneLoading;
	private string lastLoadingTipsName;

	void Awake()
	{
		DontDestroyOnLoad (this);

		// The first instance keeps itself and adds GamePlayerPost and TaskDeficitManager to its
		// object; any other copy destroys its whole object.
		if (_instance == null) 
		{
			_instance = this;

			gameObject.AddComponent<GamePlayerPost>();

			TaskDeficitManager = gameObject.AddComponent<TaskDeficitManager>();

			// The debug console is created only in Development builds and only when none exists
			// yet.
			if (GetGameVersion == GameVersion.Development 
				&& !TritosAdventureOptimization.isDebugConsoleExist)
			{
				GameObject debugConsole = Instantiate(debugConsolePrefab);
			}
		}
		else if (_instance != this) 
		{
			Destroy (gameObject);
		}
	}

	void Start()
	{
		// Shared by the fade-in in LoadSceneManager and the fade-out in DelayOnShowNewScene.
		sequence = DOTween.Sequence ();
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Found by the child name Loading; the loading-screen methods use this object, so they
		// depend on Start having run.
		m_GOLoadingWithOcty = cgScreenEnterGame.gameObject.transform.Find("Loading").gameObject;
	}

	public void EnableDisableCursor(bool flag)
	{
		MouseCursorVisualizer.ShowCursor = flag;
	}

	/// <summary>
	/// Runs each subscriber of a multicast delegate as its own coroutine, waiting for one to finish
	/// before starting the next, in subscription order; a null delegate ends at once.
	/// </summary>
	public IEnumerator InvokeIEnumeratorDelegate(IEnumeratorDelegate ienumeratorDelegate)
	{
		if (ienumeratorDelegate != null)
		{
			Delegate[] delegateList = ienumeratorDelegate.GetInvocationList();
			foreach (Delegate delegateItem in delegateList)
			{
				yield return StartCoroutine((delegateItem as IEnumeratorDelegate)());
			}
		}
	}

	/// <summary>
	/// Сброс всей игровой информации.
	/// </summary>
	public void ResetProgress()
	{
		RequestInAppPurchase.ResetLocalizedPrice();
		LocationObjectStrategy.ClearTableLocationObject();
		ObjectRequest.ResetUpgradeAllObject();
		TaskRequest.ResetAllTask();
		PlayerPrefsRequest.ResetAllPlayerPrefs();
		UserProfileRequest.ResetUserProfile();
		ResourcesRequest.ResetResources();
		BoosterRequest.ResetAllBosters();
		Profile.LoadAllDataProfileModel();
		RequestPlanet.ResetAllInfoPlanets();
		RewardRequest.ResetAllRewardWithTime();
		TimerControlStrategy.ResetAllTimerControl();

		PlayerPrefs.SetInt(LevelDescription.PLAYER_PREFS_RESTART_CURRENT_LEVEL, 0);

		PlayerPrefs.DeleteAll ();
	}

	/// <summary>
	/// nameScreen picks the loading UI: Loading and none show localized text and the Loading
	/// object, Trito leaves the text hidden and the Loading object as it is, and any other name
	/// shows the text object and the Loading object without setting new text. The screen is then
	/// activated and the fade-out coroutine starts.
	/// </summary>
	public void OnEnableNewSceneDissolvingScreenImage(IEnumerator onBeforeStartShow = null, string nameScreen = "none")
	{
		m_TextLoading.gameObject.SetActive(false);
		switch (nameScreen) 
		{
		case "Loading":
			try
			{
				m_TextLoading.gameObject.SetActive(true);
				m_TextLoading.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelLoading (), false, Localization.IsIranStore ());
				m_TextLoading.font = Localization.GetCurrentFont;
				m_GOLoadingWithOcty.SetActive (true);
			}
			catch(Exception) 
			{
				// A localization exception skips the rest of the try, so in this case the Loading
				// object is not shown.
				Debug.LogError("no localization");
			}
			break;
		case "Trito":
			break;
		case "none":
			try
			{
				m_TextLoading.gameObject.SetActive(true);
				m_TextLoading.SetTextAndWrap(WrapperUILocalization.Instance.GetLabelLoading(), false, Localization.IsIranStore ());
				m_TextLoading.font = Localization.GetCurrentFont;
			}
			catch(Exception) 
			{
				Debug.LogError("no localization");
			}
			if (m_GOLoadingWithOcty != null)
			{
				m_GOLoadingWithOcty.SetActive (true);
			}
			break;
		default:
			try
			{
				m_TextLoading.gameObject.SetActive(true);
				m_TextLoading.font = Localization.GetCurrentFont;
			}
			catch(Exception) 
			{
				Debug.LogError("no localization");
			}
			m_GOLoadingWithOcty.SetActive (true);
			break;
		}
			

		ScreenEnterGame.SetActive (true);

		StartCoroutine(DelayOnShowNewScene(onBeforeStartShow));
	}

	/// <summary>
	/// Waits for the caller's coroutine, then 0.1 s, then fades alpha from 1 to 0 over 0.5 s. On
	/// completion the screen is hidden and alpha restored to 1; LoadSceneManager sets it to 0 again
	/// before its own fade-in.
	/// </summary>
	private IEnumerator DelayOnShowNewScene(IEnumerator onBeforeStartShow)
	{
		if (onBeforeStartShow != null)
		{
			yield return StartCoroutine (onBeforeStartShow);
		}

		yield return new WaitForSeconds (0.1f);

		sequence.Append (DOTween.To(() => cgScreenEnterGame.alpha, (i) => cgScreenEnterGame.alpha = i, 0f, 0.5f).OnComplete(() => { ScreenEnterGame.SetActive (false); m_GOLoadingWithOcty.SetActive(false); cgScreenEnterGame.alpha = 1f; 

				// The tip sprite chosen for Match3Scene is released by its name through
				// ObjectsManager, and the standard tips become the default again.
				Sprite lastVariableLoadingTips = variableLoadingTips.GetComponent<Image> ().sprite;
				if (lastVariableLoadingTips != null) 
				{
					string keyToRemove = lastVariableLoadingTips.name;
					variableLoadingTips.GetComponent<Image> ().sprite = null;
					ObjectsManager.UnloadLoadedSprite (keyToRemove);
				}

			standardLoadingTips.SetActive (true);
			variableLoadingTips.SetActive (false);

			if (OnFinishHide != null)
			{
				OnFinishHide ();
				OnFinishHide = null;
			}

			// Ends the timing begun in LoadSceneManager for the source and target scenes.
			timeLoadCounter.FinishToMeasureTime ();

		}));
	}

	public void LoadSceneManager(LoadWindowManager.eNameScene  eNameScene, float delayload = 0f)
	{
		if (AudioManager.IsAlreadyInitialized)
		{
			AudioManager.Instance.AudioPlayer.StopAllMusic (true); 
		}

		// Stops any pending DelayLoadNewScene or fade-out coroutine on this component, so the
		// newest request replaces an unfinished one; tweens already on the sequence are not
		// stopped.
		StopAllCoroutines ();

		standardLoadingTips.SetActive (true);
		variableLoadingTips.SetActive (false);

		switch (eNameScene.ToString ())
		{
		case "Match3Scene":
			try
			{
				m_TextLoading.gameObject.SetActive(true);
				m_TextLoading.SetTextAndWrap (WrapperUILocalization.Instance.GetLabelLoading (), false, Localization.IsIranStore ());
				m_TextLoading.font = Localization.GetCurrentFont;
				m_GOLoadingWithOcty.SetActive (true);

				standardLoadingTips.SetActive (false);
				variableLoadingTips.SetActive (true);

				// With more than one tip file the last tip shown is removed, so tips do not repeat
				// back to back: files a, b, c with last b leave a or c. With one file that file is
				// reused; with none the index throws and the catch below logs it.
				List<string> tempLoadingTips = ObjectsManager.GetFileNamesInDirectory (Application.streamingAssetsPath + "/Assets/LoadingTips");
				if (tempLoadingTips.Count > 1 && lastLoadingTipsName != null)
				{
					tempLoadingTips.Remove (lastLoadingTipsName);
				}
				string loadingTipsName = tempLoadingTips [UnityEngine.Random.Range (0, tempLoadingTips.Count)];

				lastLoadingTipsName = loadingTipsName;

				variableLoadingTips.GetComponent<Image> ().sprite = ObjectsManager.LoadSpriteWithAplicationDataPath(loadingTipsName, ObjectsManager.TypeOfDownloadSprite.none);
				variableLoadingTips.GetComponent<Image> ().SetNativeSize ();
			}
			catch (System.Exception ex)
			{
				Debug.LogError ("[GameManager:LoadSceneManager]: Error: " + ex);
			}

			break;
		case "Location_01_01":
		case "GameEventThreeSteps":
		case "Planets":
			try
			{
				m_TextLoading.gameObject.SetActive(true);
				m_TextLoading.SetTextAndWrap (WrapperUILocalization.Instance.GetLabelLoading (), false, Localization.IsIranStore ());
				m_TextLoading.font = Localization.GetCurrentFont;
				m_GOLoadingWithOcty.SetActive (true);
			}
			catch (Exception) 
			{
				Debug.LogError("no localization");
			}
			break;
		case "none":

			break;	
		}

		// Alpha is zeroed before activation so the screen appears by fading in rather than at
		// once.
		cgScreenEnterGame.alpha = 0f;
		ScreenEnterGame.SetActive (true);


		// StartGame is the fallback source when the active scene name is not an eNameScene member,
		// since Enum.Parse throws then.
		LoadWindowManager.eNameScene currentNameScene = LoadWindowManager.eNameScene.StartGame;
		try
		{
			currentNameScene = (LoadWindowManager.eNameScene)Enum.Parse(typeof(LoadWindowManager.eNameScene), SceneManager.GetActiveScene().name);
		}
		catch
		{
			Debug.LogError("Incorrect scene name: " + SceneManager.GetActiveScene().name);
		}

		timeLoadCounter.StartToMeasureTime(currentNameScene, eNameScene);

		// Fades in from 0 to 1 over 0.5 s linearly; only once fully opaque does the scene change
		// start.
		sequence.Append (DOTween.To(() => cgScreenEnterGame.alpha, (i) => cgScreenEnterGame.alpha = i, 1f, 0.5f).SetEase(Ease.Linear).OnComplete(() => 
            {
				cgScreenEnterGame.alpha = 1f; 
				StartCoroutine(DelayLoadNewScene(eNameScene.ToString (),delayload));
            }));
	}

    private IEnumerator DelayLoadNewScene(string nameLocation ,float delay)
    {
        // With caching on, an active location manager is only disabled, to be enabled again after
        // Location_01_01 loads; otherwise it is unloaded and the cached pool cleared.
        if(Instance.LocatioinManager != null)
        {
			if(TritosAdventureOptimization.IsOpmimizationNeedCache())
			{
            	if (Instance.LocatioinManager.gameObject.activeSelf)
            	    yield return StartCoroutine(Instance.LocatioinManager.DisableLocationManager());
			}
			else
			{
                yield return StartCoroutine(Instance.LocatioinManager.UnloadLocationManager());
                UnityPoolManager.Instance.ClearCachedPool();
			}
        }



        // The four main scenes pass through IntermediateLoadingScene first; the loop then polls
        // the flag each frame until IntermediateLoadingSceneScript.Start sets it, so the target
        // load begins only after that scene has started.
        if (nameLocation == LoadWindowManager.eNameScene.Location_01_01.ToString() ||
			nameLocation == LoadWindowManager.eNameScene.Match3Scene.ToString()||
			nameLocation == LoadWindowManager.eNameScene.Planets.ToString()||
			nameLocation == LoadWindowManager.eNameScene.GameEventThreeSteps.ToString())
        {
            yield return new WaitForSeconds(0f);

            intermediateLoadingSceneLoaded = false;
            m_SceneLoading = SceneManager.LoadSceneAsync("IntermediateLoadingScene");

            yield return m_SceneLoading;

            while (!intermediateLoadingSceneLoaded)
            {
                yield return null;
            }
        }

		yield return new WaitForSeconds (0.1f);

		// Location_01_01 needs a location manager; one is created here if none exists, before the
		// scene loads.
		if (nameLocation == LoadWindowManager.eNameScene.Location_01_01.ToString() && Instance.LocatioinManager == null)
        {
            LoadWindowManager.LoadLocationManager();
        }

		if (OnShowLoading != null)
		{
			OnShowLoading ();
			OnShowLoading = null;
		}

		m_SceneLoading = SceneManager.LoadSceneAsync(nameLocation);
		 
		yield return m_SceneLoading;

		while (m_SceneLoading.progress != 1.0f)
		{
			yield return null;
		}



		yield return new WaitForSeconds (0.1f);

		if (nameLocation == LoadWindowManager.eNameScene.Location_01_01.ToString ())
		{
			yield return new WaitForEndOfFrame ();

			// When the location view is missing, the active location of planet 0 is rebuilt from
			// cache before the manager is shown.
			if(Instance.LocatioinManager.VievLocation == null)
			{
				List<ModelInfoPlanet> modelInfoPlanets = RequestPlanet.GetInfoPlanetByNumber(0);
				// Find returns null when no location of planet 0 is marked active, and then
				// nothing is loaded.
				ModelInfoPlanet modelInfoLocationName = modelInfoPlanets.Find(x=>true==x.location_activate);
				if (null != modelInfoLocationName)
				{
					LoadWindowManager.LoadLocationFromCache(modelInfoLocationName.location_name.ToString ());
				}
			}

			if (LoadWindowManager.eNameScene.Location_01_01.ToString() == nameLocation.ToString())
			{
				// Re-enables the manager that a cached scene change only disabled.
				_locatioinManager.gameObject.SetActive (true);
			}
		}
    }

	/// <summary>
	/// Null means no location manager exists; scene changes, resume handling and restart all check
	/// it.
	/// </summary>
	public LocationManager LocatioinManager
	{
		get{return _locatioinManager;}
		set{_locatioinManager = value; }
	}

	public ViewMatch3Game ViewMatch3Game
	{
		get{ return viewMatch3Game; }
		set{ viewMatch3Game = value; }
	}

	public ViewGameEventThreeSteps ViewGameEventThreeSteps
	{
		get{ return m_ViewGameEventThreeSteps; }
		set{ m_ViewGameEventThreeSteps = value; }
	}

	void OnApplicationPause(bool pauseStatus)
	{
		// Pause and resume are handled only in the four main scenes; other scenes, such as
		// StartGame, ignore them.
		if (SceneManager.GetActiveScene().name == LoadWindowManager.eNameScene.Location_01_01.ToString () ||
			SceneManager.GetActiveScene().name == LoadWindowManager.eNameScene.Match3Scene.ToString()||
			SceneManager.GetActiveScene().name == LoadWindowManager.eNameScene.Planets.ToString()||
			SceneManager.GetActiveScene().name == LoadWindowManager.eNameScene.GameEventThreeSteps.ToString())
		{
			HandleOnApplicationPause (pauseStatus);
		}
	}

	/// <summary>
	/// On pause, stores the current time under Time_Hide_Application. On resume with a stored time,
	/// it schedules PlayerReturnToGame if at least 30 minutes passed, deletes the key and replays
	/// the location's unpause action when its view is active. Example: hidden for 45 minutes gives
	/// 45 &gt;= 30, so the action is scheduled; hidden for 20 does not.
	/// </summary>
	public void HandleOnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus)
		{
			string strTimeHide = PlayerPrefsRequest.GetString ("Time_Hide_Application");

			// No stored time means no pause was recorded, so resume does nothing more.
			if (strTimeHide == String.Empty)
				return;

			DateTime prevAppDeactivatedTime = DateTime.Parse(strTimeHide);
			if ((DateTime.Now - prevAppDeactivatedTime).TotalMinutes >= 30)
			{
				BackgroundActionsManager.ScheduleBackgroundActionToPlay (BackgroundActionsManager.BackgroundActionsType.PlayerReturnToGame);
			}

			PlayerPrefsRequest.DeletePlayerPrefs ("Time_Hide_Application");

			if (Instance.LocatioinManager != null &&
				Instance.LocatioinManager.VievLocation != null &&
				Instance.LocatioinManager.VievLocation.gameObject.activeInHierarchy == true)
			{
				Instance.LocatioinManager.VievLocation.PlayActionOnApplicationUnpause ();
			}
		}
		else
		{
			PlayerPrefsRequest.SetString ("Time_Hide_Application", DateTime.Now.ToString ());
		}
	}

	public void RestartGame()
	{
		// The coroutine runs on IndestructibleMonobehaviour because it destroys this object
		// partway through, which would stop a coroutine owned by it.
		IndestructibleMonobehaviour.Instance.StartCoroutine(RestartGameCoroutine());
	}

	IEnumerator RestartGameCoroutine()
	{
		UnityPoolManager.Instance.ClearAllPool();

		yield return null;
		
		if (Instance.LocatioinManager != null)
		{
			Destroy (Instance.LocatioinManager.gameObject);
		}

		// Once this object is destroyed, Instance compares equal to null, so the next access
		// builds a fresh GameManager from the prefab.
		Destroy (GameManager.Instance.gameObject);

		SceneManager.LoadSceneAsync (LoadWindowManager.eNameScene.StartGame.ToString ());
	}

	void Update()
	{
		// Escape opens the exit window from the pool, except in the Match3 scene or while any
		// window is already open.
		if (SceneManager.GetActiveScene ().name != Match3Manager.MATCH3_SCENE_NAME &&
			Input.GetKeyDown (KeyCode.Escape) && WindowViewBase.IsThereAnyOpenWindows == false)
		{
            UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowExit.ToString());
		}
	}

	/// <summary>
	/// Static, so the session value keeps its value across RestartGame, which only destroys
	/// objects.
	/// </summary>
	private static int _startSession = 1;
}
