/*
 * Drives the startup screen: on enable it picks the regular or Russian splash art, connects the
 * databases and shows the play button. Asset-bundle loading runs through a swappable state object
 * that Update ticks each frame and that reports back through LoadAssetBundleProgressBar, which
 * moves the bar and label and, when done, re-runs the button setup and starts music.
 * ShowButtonEnterGame is the shared finishing step. Pressing play routes to the intro video, the
 * planets tutorial or a location, based on stored flags and planet data.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ViewSplashScreen : MonoBehaviour
{
    [SerializeField] private Image LogoCompany;
    [SerializeField] private float delayCompanyLogoOnDisplay;

    [SerializeField] private Slider ProgressBar;
    [SerializeField] private Button buttonEnterGame;
    [SerializeField] private Button buttonPlayGameLogged;
    [SerializeField] private Button buttonEnterFacebook;

    [SerializeField] private GameObject _canvas;
    [SerializeField] private Text _labelProgress;

    [SerializeField] private Text m_DownloadingFromServerText;
    [SerializeField] private Text m_TextPlay;
    [SerializeField] private Text m_TextAsGuest;
    [SerializeField] private Text m_TextFBLogin;
    [SerializeField] private Text m_TextPlayWithFriends;
    [SerializeField] private Text m_TextPlayCentral;

    [SerializeField] private Text textTextDownloadFromServer;
    
    [SerializeField] private GameObject giftImage;
    [SerializeField] private GameObject giftBackground;

    [SerializeField] private GameObject m_TritosAdventureGO;
    [SerializeField] private GameObject m_TritosAdventureRUGO;

    [SerializeField] private bool m_IsPlayerLogged = true;
    
    /// <summary>
    /// Last fraction computed from server progress, 0 to 1; the successLoad branch writes it back
    /// to the bar.
    /// </summary>
    private float _progress;
    /// <summary>
    /// Lets the load timer start only on the first loadFromServer report after each enable.
    /// </summary>
    private bool isStartLoadFromServer = true;
    private string _firstLoadFiles = string.Empty;
    private Sequence sequence;

    private float _timeLoadFromServer = 0f;

    /// <summary>
    /// Current loading state; Update forwards each frame to it, and SetStateLoadAssetBundle
    /// replaces it.
    /// </summary>
    public Server.AbstractLoadAssetBundle StateLoadAssetBundle { get; set; }

    // Use this for initialization
    void OnEnable()
    {
        // The Russian splash starts hidden and is turned on only by
        // ActivateRallezaRussianSplashScreen, which also hides the regular one.
        m_TritosAdventureRUGO.SetActive(false);

        if(ViewLogoCompany.ITS_RALLEZA_VERSION)
        {
            //Если это первый вход на Android/iOS и первоначальный язык выбран русский, то запускаем русский сплеш
            if(!File.Exists(Application.persistentDataPath + "/Assets/Data/user_db.bytes") && Application.systemLanguage == SystemLanguage.Russian)
            {
                ActivateRallezaRussianSplashScreen();
            }

            //Если это не первый вход, то устанавливаем нужный сплеш в соотв. с указанным в настройках языком.
            if(File.Exists(Application.persistentDataPath + "/Assets/Data/user_db.bytes"))
            {
                // The game database is open only around the saved-language read and is closed
                // again; ConnectDB opens both databases later.
                DataExtractor.Instance.SQLiteDBConnectorGameDB.Connect();

                if (PlayerPrefsControll.GetStringValuePleyerPrefs(PlayerPrefsControll.ePlayerPrefsStringKey.localization_language) == "RU")
                {
                    ActivateRallezaRussianSplashScreen();
                }

                DataExtractor.Instance.SQLiteDBConnectorGameDB.Disconnect();
            }
        }

        // All three button containers start hidden; ShowButtonEnterGame then reveals the one that
        // fits.
        buttonEnterGame.transform.parent.gameObject.SetActive(false);
        buttonEnterFacebook.transform.parent.gameObject.SetActive(false);
        buttonPlayGameLogged.transform.parent.gameObject.SetActive(false);
        // StartCoroutine runs ShowButtonEnterGame up to its first yield right away, so the
        // databases are connected and the play button is visible before the lines below run.
        StartLoadGame();
        GameManager.Instance.OnEnableNewSceneDissolvingScreenImage(null, "Trito");
        sequence = DOTween.Sequence();
        textTextDownloadFromServer.gameObject.SetActive(true);
        // The label starts at 1%; progress reports only overwrite it once the value reaches 2% or
        // more.
        TextEx.SetTextAndWrap(_labelProgress, "1%", isShouldWrapForIran: Localization.IsIranStore());
        isStartLoadFromServer = true;
        SetLocalization();
        _firstLoadFiles = PlayerPrefs.GetString("_firstLoadFiles");
    }

    private void ActivateRallezaRussianSplashScreen()
    {
        m_TritosAdventureGO.SetActive(false);
        m_TritosAdventureRUGO.SetActive(true);
    }

    private void OnDestroy()
    {
        // Kills the progress tween so its update callbacks do not run after destroy.
        sequence.Kill();
    }

    void Start()
    {
        buttonEnterGame.onClick.AddListener(OnButtonEnterGame);
        buttonPlayGameLogged.onClick.AddListener(OnButtonEnterGame);
        buttonEnterFacebook.onClick.AddListener(OnButtonEnterFacebook);
        // Loads the save-issue window under this canvas; OnDisable deletes it by the same name.
        LoadWindowManager.LoadWindow("Window/Common/", _canvas.transform, LoadWindowManager.eLoadCommonWindow.WindowIssuesWhenSaveFile.ToString());
    }

    void Update()
    {
        if (StateLoadAssetBundle != null)
        {
            StateLoadAssetBundle.Update();
        }

        _timeLoadFromServer += Time.deltaTime;
    }

    /// <summary>
    /// Progress callback handed to each loading state: startLoad animates the bar to full,
    /// loadFromServer sets it from counts, and successLoad finishes the load; idInfo only matters
    /// on success.
    /// </summary>
    public void LoadAssetBundleProgressBar(eStateLoad stateLoad, int countLoadedElements, int countAllElementsToLoad, int idInfo)
    {
        sequence.Kill();
        if (stateLoad == eStateLoad.startLoad)
        {
            // Tweens the bar from its current value to 1 in 0.5 s; on completion it finds
            // asset-bundle paths, re-runs the button setup and starts music, without stopping the
            // state or the timer.
            sequence.Append(DOTween.To(() => ProgressBar.value, i => ProgressBar.value = i, 1f, 0.5f).OnUpdate(() =>
            {
                if(ProgressBar != null && _labelProgress != null)
                {
                    // The label is written only above 1%, so it keeps the initial "1%" until the
                    // bar reaches 2%.
                    if ((int)(ProgressBar.value * 100) > 1)
                    {
                        TextEx.SetTextAndWrap(_labelProgress, Mathf.RoundToInt(ProgressBar.value * 100).ToString() + "%", isShouldWrapForIran: Localization.IsIranStore());
                    }
                }
            }).OnComplete(() =>
            {
                ObjectsManager.FindAllPathFileForAssetBundle();
                StartCoroutine(ShowButtonEnterGame());

                PlayMainMenuMusic();
            }));
        }
        if (stateLoad == eStateLoad.successLoad)
        {
            if (ProgressBar != null && _labelProgress != null)
            {
                TextEx.SetTextAndWrap(_labelProgress, (100).ToString() + "%", isShouldWrapForIran: Localization.IsIranStore());
                // The bar is set to the last loadFromServer fraction, not forced to 1, while the
                // label reads 100%.
                ProgressBar.value = _progress;
            }
            StateLoadAssetBundle.StopLoad();

            if (idInfo == 1)
            {
                ObjectsManager.FindAllPathFileForAssetBundle();
            }
            StartCoroutine(ShowButtonEnterGame());

            PlayMainMenuMusic();

            GameManager.Instance.timeLoadCounter.FinishToMeasureTime();
            PlayerPrefs.SetString("_firstLoadFiles","true");
        }
        if (stateLoad == eStateLoad.loadFromServer)
        {
            if(isStartLoadFromServer)
            {
                // The load timer spans from the first server report to successLoad, which calls
                // FinishToMeasureTime.
                GameManager.Instance.timeLoadCounter.StartToMeasureTime(LoadWindowManager.eNameScene.GameLoading, LoadWindowManager.eNameScene.GameLoading);
                isStartLoadFromServer = false;
            }

            // Fraction of elements loaded: 3 of 12 gives 0.25 and the label "25%"; a total of zero
            // gives a float infinity or NaN instead of an exception.
            _progress = countLoadedElements * (1f / countAllElementsToLoad);
            if (ProgressBar != null && _labelProgress != null)
            {
                if ((int)(_progress * 100) > 1)
                {
                    TextEx.SetTextAndWrap(_labelProgress, ((int)(_progress * 100)).ToString() + "%", isShouldWrapForIran: Localization.IsIranStore());
                }
                ProgressBar.value = _progress;
            }
        }
    }

    /// <summary>
    /// Shows the progress bar, then at once finds bundle paths, runs the button setup (which hides
    /// the bar again) and starts menu music.
    /// </summary>
    public void StartLoadGame()
    {
        Debug.Log("----- StartLoadGame ");
        ProgressBar.gameObject.SetActive(true);    
        ObjectsManager.FindAllPathFileForAssetBundle();
        StartCoroutine(ShowButtonEnterGame());
        PlayMainMenuMusic();
    }

    /// <summary>
    /// Swaps in a new loading state: the old one is stopped first, then the new one gets this view,
    /// this method for handing over to a next state, and the progress callback before Load starts
    /// it.
    /// </summary>
    private void SetStateLoadAssetBundle(Server.AbstractLoadAssetBundle LoadAssetBundleState)
    {
        if (StateLoadAssetBundle != null)
        {
            StateLoadAssetBundle.StopLoad();
        }
        StateLoadAssetBundle = LoadAssetBundleState;
        StateLoadAssetBundle.Initialization(this, SetStateLoadAssetBundle, LoadAssetBundleProgressBar);
        StateLoadAssetBundle.Load();
    }

    IEnumerator IStartSession()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Opens both databases before anything reads them; the profile, first-run database preparation
    /// and localization settings follow, then the labels are refreshed in the new language.
    /// </summary>
    private void ConnectDB()
    {
        Debug.Log("----- ConnectDB ");
        DataExtractor.Instance.SQLiteDBConnectorGameDB.Connect();
        DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect();
        Profile.LoadAllDataProfileModel();
        DatabasePreparationScript databasePreparationScript = new DatabasePreparationScript();
        databasePreparationScript.IfNecessaryPrepareDatabaseForFirstTime();
        Localization.SetLocalizationSettings(true);
        SetLocalization();
        GameEventManager.Instance.CheckServerGameEvent();
        GameManager.Instance.HandleOnApplicationPause(false);

        //Необходимо при первом запуске игры для того, чтобы стали видны панели меню сразу на русском.
        if (ViewLogoCompany.ITS_RALLEZA_VERSION && PlayerPrefsControll.GetStringValuePleyerPrefs(PlayerPrefsControll.ePlayerPrefsStringKey.localization_language) == "RU")
        {
            ActivateRallezaRussianSplashScreen();
        }
    }

    /// <summary>
    /// Shared finishing step, called from StartLoadGame and from both completion paths of the
    /// progress callback; each run calls ConnectDB again.
    /// </summary>
    IEnumerator ShowButtonEnterGame()
    {
        ProgressBar.gameObject.SetActive(false);
        ConnectDB();
        // The gift art shows only while the profile has not yet connected Facebook.
        if (Profile.GetProfileModel.already_connected_facebook)
        {
            giftBackground.SetActive(false);
            giftImage.SetActive(false);
        }
        else
        {
            giftBackground.SetActive(true);
            giftImage.SetActive(true);
        }
        buttonEnterFacebook.transform.parent.gameObject.SetActive(false);
        buttonEnterGame.transform.parent.gameObject.SetActive(true);
        buttonPlayGameLogged.transform.parent.gameObject.SetActive(false);
        if(ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
            ISConecctedFacebook(true);
        
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Routes play: intro video first, then the planets tutorial, then by planet data. For planet 0
    /// it takes the first entry needing unlock; with none, or when that location's name is absent
    /// from the game database list, it opens Location_01_01, otherwise Planets.
    /// </summary>
    private void OnButtonEnterGame()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();

        if (!PlayerPrefsRequest.GetBool("Flag_ExecutedVideo_Intro2"))
        {
            GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Intro2, 0f);
        }
        else if(!PlayerPrefsRequest.GetBool("Flag_ExecutedTutorial_Planets"))
        {
            GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Planets, 0f);
        }
        else
        {
            var infoPlanet = RequestPlanet.GetInfoPlanetByNumber(0);
            ModelInfoPlanet locationInfo = infoPlanet.Find(item => item.need_unlock);
            var infoPlanetInGameDb = RequestPlanet.GetAllInfoPlanetsInGameDB();
            if (locationInfo == null)
            {
                GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Location_01_01, 0f);
            }
            else if(infoPlanetInGameDb.Find(x=>x.name_location == locationInfo.location_name.ToString()) != null)
            {
                GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Planets, 0f);
            }
            else
            {
                GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Location_01_01, 0f);
            }
        }
    }

    private void OnButtonEnterFacebook()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
    }

    /// <summary>
    /// Returns its argument unchanged; only a true value swaps the visible button to the logged-in
    /// one.
    /// </summary>
    bool ISConecctedFacebook(bool isLogin)
    {
        if (isLogin)
        {
            buttonEnterFacebook.gameObject.transform.parent.gameObject.SetActive(false);
            buttonEnterGame.gameObject.transform.parent.gameObject.SetActive(false);
            buttonPlayGameLogged.gameObject.transform.parent.gameObject.SetActive(true);
        }

        return isLogin;
    }

    private void OnDisable()
    {
        LoadWindowManager.DeleteWindowByName(LoadWindowManager.eLoadCommonWindow.WindowIssuesWhenSaveFile.ToString());
    }

        /// <summary>
        /// Starts looped music only if nothing is playing yet, so repeated finishing steps do not
        /// restart it; the main theme plays once the intro video flag is set, the planet popup
        /// theme before that.
        /// </summary>
        private void PlayMainMenuMusic()
        {
            AudioSystem.AudioManager.Instance.ToString();
            if (!AudioSystem.AudioManager.Instance.AudioPlayer.SourceMusic.isPlaying)
            {
                if (PlayerPrefsRequest.GetBool("Flag_ExecutedVideo_Intro2"))
                {
                    AudioSystem.AudioPlayer.PlayMusicLooped(AudioSystem.eMusic.TA_Location_Main_Theme_Music, false);
                }
                else
                {
                    AudioSystem.AudioPlayer.PlayMusicLooped(AudioSystem.eMusic.TA_Location_Planet_Popup_Music, false);
                }
            }
        }

        /// <summary>
        /// Writes localized text and the current font into every splash label; called on enable and
        /// again from ConnectDB after the localization settings are loaded.
        /// </summary>
        private void SetLocalization()
        {
            TextEx.SetTextAndWrap(m_TextPlay, WrapperUILocalization.Instance.GetButtonPlay(), isShouldWrapForIran: Localization.IsIranStore());
            TextEx.SetTextAndWrap(m_TextPlayCentral, WrapperUILocalization.Instance.GetButtonPlay(), isShouldWrapForIran: Localization.IsIranStore());
            TextEx.SetTextAndWrap(m_TextAsGuest, WrapperUILocalization.Instance.GetButtonAsGuest(), isShouldWrapForIran: Localization.IsIranStore());
            TextEx.SetTextAndWrap(m_TextFBLogin, WrapperUILocalization.Instance.GetButtonLogin(), isShouldWrapForIran: Localization.IsIranStore());
            TextEx.SetTextAndWrap(m_TextPlayWithFriends, WrapperUILocalization.Instance.GetButtonPlayWithFriends(), isShouldWrapForIran: Localization.IsIranStore());
            TextEx.SetTextAndWrap(m_DownloadingFromServerText, WrapperUILocalization.Instance.GetLabelDownloadingFromServer(), isShouldWrapForIran: Localization.IsIranStore());

            m_TextPlay.font = Localization.GetCurrentFont;
            m_TextAsGuest.font = Localization.GetCurrentFont;
            m_TextFBLogin.font = Localization.GetCurrentFont;
            m_TextPlayWithFriends.font = Localization.GetCurrentFont;
            m_TextPlayCentral.font = Localization.GetCurrentFont;
            m_DownloadingFromServerText.font = Localization.GetCurrentFont;
        }
}
