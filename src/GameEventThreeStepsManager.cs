using UnityEngine;
using System.Collections;
using DG.Tweening;
using MIVILIX.Pool;
using AudioSystem;

/// <summary>
/// Game event three steps manager.
/// </summary>
public class GameEventThreeStepsManager : MonoBehaviour
{
    private const string PLAYER_PREFS_GAME_EVENT_THREE_STEPS_CHAPTER = "Player_Prefs_Game_Event_Three_Steps_Chapter";
    private const string PLAYER_PREFS_GAME_EVENT_THREE_STEPS_CURRENT_STEP = "Player_Prefs_Game_Event_Three_Steps_Current_Step";
    private const string PLAYER_PREFS_NEED_SHOW_DIALOG_GAME_EVENT_THREE_STEPS_FAIL = "Player_Prefs_Game_Event_Three_Steps_Fail";

    // Duration of the kitten move between points.
    private const float TIME_MOVE_KITTEN = 2f;

    [SerializeField]
    private Sprite m_SpriteStep_1 = null;

    [SerializeField]
    private Sprite m_SpriteStep_2 = null;

    [SerializeField]
    private Sprite m_SpriteStep_3 = null;

    // Timer UI object.
    [SerializeField]
    private GameObject m_TimerGO = null;

    // Back button UI object.
    [SerializeField]
    private GameObject m_BackButtonGO = null;

    // Start Level button UI object.
    [SerializeField]
    private GameObject m_StartLevelButtonGO = null;

    // Animator of the kitten.
    [SerializeField]
    private Animator m_KittenAnimator = null;

    // Points on the map, represented as pieces.
    [SerializeField]
    private GameEventStep[] m_GameEventStep = null;

    // Transform kitten piece.
    [SerializeField]
    private Transform m_KittenTransform = null;

    // State manager.
    private GameEventThreeStepsManagerState m_GameEventThreeeStepsManagerState;

    // Reset game events three steps to 0 step.
    public static void ResetGameEventThreeStepsTotalProgress()
    {
        // Both values go to 0, so the next OnFinishHide sees them equal and shows neither progress
        // nor regress.
        GameEventThreeStepsCurrentStep = 0;
        ResetGameEventThreeStepsLevelProgress();
    }

    // Reset the level progress of the three steps game event.
    public static void ResetGameEventThreeStepsLevelProgress()
    {
        GameEventManager.Instance.GetGameEvent(GameEventType.THREE_STEPS).ResetGameEventProgress();
    }

    /// <summary>
	/// Gets the game event three steps current step.
	/// </summary>
	/// <value>current game event three step identifier.</value>
	public static int GameEventThreeStepsCurrentStep
    {
        get
        {
            // The step is written as a string but read back as an int, so the setter must keep
            // writing a plain integer string such as "2".
            return PlayerPrefsRequest.GetInt(PLAYER_PREFS_GAME_EVENT_THREE_STEPS_CURRENT_STEP);
        }
        private set
        {
            PlayerPrefsRequest.SetString(PLAYER_PREFS_GAME_EVENT_THREE_STEPS_CURRENT_STEP, value.ToString());
        }
    }

    /// <summary>
	/// Gets the game event three steps current chapter.
	/// </summary>
	/// <value>current game event three steps chapter.</value>
	public static int GameEventThreeStepsChapter
    {
        get
        {
            // This follows the same string-write, int-read rule as the current step.
            return PlayerPrefsRequest.GetInt(PLAYER_PREFS_GAME_EVENT_THREE_STEPS_CHAPTER);
        }
        private set
        {
            PlayerPrefsRequest.SetString(PLAYER_PREFS_GAME_EVENT_THREE_STEPS_CHAPTER, value.ToString());
        }
    }

    /// <summary>
	/// Saves whether the game event three steps fail dialog needs to be shown.
	/// </summary>
	/// <param name="value">True if the fail dialog is needed; otherwise, false.</param>
	public static void SaveIsNeedShowDialogGameEventThreeStepsFail(bool value)
    {
        // The getter treats only "1" as true, so any other stored value reads as false.
        PlayerPrefsRequest.SetString(PLAYER_PREFS_NEED_SHOW_DIALOG_GAME_EVENT_THREE_STEPS_FAIL, value ? "1" : "0");
    }

    /// <summary>
	/// Is needed show the game event three steps fail dialog.
	/// </summary>
	/// <returns>True if the fail dialog is needed; otherwise, false.</returns>
	public static bool IsNeedShowDialogGameEventThreeStepsFail()
    {
        return (PlayerPrefsRequest.GetInt(PLAYER_PREFS_NEED_SHOW_DIALOG_GAME_EVENT_THREE_STEPS_FAIL) == 1);
    }

    /// <summary>
	/// Gets the game event progress total.
	/// </summary>
	/// <returns>The game event progress total.</returns>
	public static int GetGameEventThreeStepsLevelProgress()
    {
        return GameEventManager.Instance.GetGameEvent(GameEventType.THREE_STEPS).GameEventProgress;
    }

    /// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
    {
        // This runs before Start, so the level progress is already reset when OnFinishHide
        // compares it with the saved step. That lets a killed level show as a regress.
        if (PlayerPrefs.GetInt(Match3Manager.PLAYER_PREFS_M3_GAME_PAUSED_AND_USER_KILL_APP, 0) == 1)
        {
            // The app was killed during a level: the level progress of the event is reset.
            ResetGameEventThreeStepsLevelProgress();
            PlayerPrefs.SetInt(Match3Manager.PLAYER_PREFS_M3_GAME_PAUSED_AND_USER_KILL_APP, 0);
        }
    }

    /// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
    {
        // Enable UI objects
        EnableDisableUI(true);

        // GameEventThreeStepsState initialization
        GameEventThreeeStepsState = GameEventThreeStepsManagerState.INIT;

        // Listener that informs when the scene hides.
        // In this function, check whether game in three steps is exists.
        GameManager.Instance.OnFinishHide = delegate
        {
            // The saved step is what the map last showed, and the event's level progress is what
            // was actually reached. If progress is higher the kitten moves forward, if lower it
            // moves back, and if they are equal only the active check runs. For example, saved 1
            // and progress 2 gives SHOW_PROGRESS.
            if (GameEventThreeStepsCurrentStep < GetGameEventThreeStepsLevelProgress())
            {
                GameEventThreeeStepsState = GameEventThreeStepsManagerState.SHOW_PROGRESS;
            }
            else if (GameEventThreeStepsCurrentStep > GetGameEventThreeStepsLevelProgress())
            {
                GameEventThreeeStepsState = GameEventThreeStepsManagerState.SHOW_REGRESS;
            }
            else
            {
                CheckShowGameEventThreeStepsFail();
            }
        };

        // Show scene background.
        GameManager.Instance.OnEnableNewSceneDissolvingScreenImage(null, "Loading");
    }

    /// <summary>
	/// Gets or sets the state of the game event three steps manager.
	/// </summary>
	/// <value>The state of the game event three steps manager.</value>
	public GameEventThreeStepsManagerState GameEventThreeeStepsState
    {
        get
        {
            return m_GameEventThreeeStepsManagerState;
        }
        private set
        {
            // Every assignment runs its branch again, even when the value does not change. Setting
            // INIT twice re-inits the steps, and setting FAIL twice pops the fail window twice.
            m_GameEventThreeeStepsManagerState = value;

            if (m_GameEventThreeeStepsManagerState == GameEventThreeStepsManagerState.INIT)
            {
                AudioPlayer.PlayMusicLooped(eMusic.TA_Event_Kitten_Main_Theme_Music, false);

                for (int i = 0; i < m_GameEventStep.Length; i++)
                {
                    m_GameEventStep[i].Init(this, i);
                }

                // Set kitten to level point
                if (GameEventThreeStepsCurrentStep < 3)
                {
                    m_KittenTransform.position = m_GameEventStep[GameEventThreeStepsCurrentStep].GetPointKitten();
                }
            }
            else if (m_GameEventThreeeStepsManagerState == GameEventThreeStepsManagerState.SHOW_PROGRESS)
            {
                StartCoroutine(ShowProgressCoroutine());
            }
            else if (m_GameEventThreeeStepsManagerState == GameEventThreeStepsManagerState.SHOW_REGRESS)
            {
                StartCoroutine(ShowRegressCoroutine());
            }
            else if (m_GameEventThreeeStepsManagerState == GameEventThreeStepsManagerState.WIN)
            {
                // If the game event is no longer active, the fail dialog is not needed.
                if (!GameEventManager.Instance.IsGameEventActive(GameEventType.THREE_STEPS))
                {
                    SaveIsNeedShowDialogGameEventThreeStepsFail(false);
                }

                // The chapter counter goes up before CompleteGameEvent, so later code that reads
                // it already sees the finished chapter counted.
                GameEventThreeStepsChapter += 1;

                // Disable UI objects just for best UX
                EnableDisableUI(false);

                GameEventManager.Instance.CompleteGameEvent(GameEventType.THREE_STEPS);

                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsCongrats);
            }
            else if (m_GameEventThreeeStepsManagerState == GameEventThreeStepsManagerState.FAIL)
            {
                // Disable UI objects just for best UX
                EnableDisableUI(false);

                // Hide intro window
                var viewWindowMatch3Intro = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(
                    LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro).GetViewWindow() as ViewWindowMatch3Intro;
                // Close the intro window only if it is open, so the fail window does not show on
                // top of a level intro.
                if (viewWindowMatch3Intro.IsWindowShown)
                {
                    viewWindowMatch3Intro.Close();
                }

                // Show game event window
                var windowControllerBase = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(
                    LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsFail);
                // Each FAIL assignment adds another handler to this pooled window. Leaving the
                // fail window always returns the player to Location_01_01.
                windowControllerBase.OnDeactivateWindowEvent += delegate
                {
                    GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Location_01_01);
                };
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsFail);
            }
        }
    }

    /// <summary>
	/// Raises the button start level event.
	/// </summary>
	public void OnButtonStartLevel()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();

        // With no lives left, the button only plays the click sound.
        if (Profile.GetProfileModel.life_count > 0)
        {
            // If the level exists but the event is no longer active, nothing opens. The Update
            // polling then moves the map to FAIL.
            if (LevelDescription.Instance.IsLevelGameEventThreeStepsExist())
            {
                // Check whether game game event three steps is appear
                if (GameEventManager.Instance.IsGameEventActive(GameEventType.THREE_STEPS))
                {
                    // The level loaded when the map opened may be a step behind the progress shown since.
                    LevelDescription.Instance.LoadLevel(true);
                    // Show intro window
                    var windowControllerBase = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(
                        LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro)
                        .GetViewWindow() as ViewWindowMatch3Intro;
                    windowControllerBase.Initialize();
                    UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro);
                    // The scene load is attached to the intro's start action, so only the player's
                    // confirm in the intro leaves this map.
                    windowControllerBase.OnStartGameAction += delegate
                    {
                        GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Match3Scene);
                    };
                }
            }
            else
            {
                // Show to be continue window
                var windowControllerBase = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(
                    LoadWindowManager.eWindowNameInLocation.WindowToBeContinued) as ViewWindowControllerBase;
                var viewWindowGameEventToBeContinued = windowControllerBase.GetViewWindow() as ViewWindowToBeContinued;
                viewWindowGameEventToBeContinued.InitLastLevel();
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued.ToString());
            }

        }
    }

    /// <summary>
    /// Gets the sprite table.
    /// </summary>
    /// <returns>The sprite table.</returns>
    /// <param name="state">State.</param>
    public Sprite GetSpriteTable(GameEventThreeStepsState state)
    {
        // Each step state has its own sprite: INCOMPLETE uses 1, READY uses 2 and COMPLETE uses 3.
        // Any other state returns null.
        switch (state)
        {
            case GameEventThreeStepsState.INCOMPLETE:
                return m_SpriteStep_1;

            case GameEventThreeStepsState.READY:
                return m_SpriteStep_2;

            case GameEventThreeStepsState.COMPLETE:
                return m_SpriteStep_3;

            default:
                return null;
        }
    }

    /// <summary>
	/// Shows the progress coroutine.
	/// </summary>
	/// <returns>The progress coroutine.</returns>
	private IEnumerator ShowProgressCoroutine()
    {
        m_KittenAnimator.SetTrigger("Happy");

        int previousStepId = GameEventThreeStepsCurrentStep;
        int currentStepId = GetGameEventThreeStepsLevelProgress();
        // The new step is saved before any waiting, so leaving the scene during the animation does
        // not replay this progress on the next visit.
        GameEventThreeStepsCurrentStep = currentStepId;

        yield return new WaitForSeconds(0.5f);

        // Show the progress of the previous point
        m_GameEventStep[previousStepId].ShowProgress();

        // Need wait
        yield return new WaitForSeconds(1f);

        // Show current level point
        if (currentStepId < 3)
        {
            m_GameEventStep[currentStepId].ShowProgress();
            WrapperUISound.Instance.PlaySound_EventKittenPointUnlock();
            m_KittenTransform.DOMove(
                m_GameEventStep[currentStepId].GetPointKitten(), TIME_MOVE_KITTEN);
        }

        // A win switches to WIN and skips the fail check, so the congrats and fail windows never
        // both come from this coroutine.
        if (!CheckGameEventThreeStepWin())
        {
            CheckShowGameEventThreeStepsFail();
        }
    }

    /// <summary>
	/// Shows the regress coroutine.
	/// </summary>
	/// <returns>The regress coroutine.</returns>
	private IEnumerator ShowRegressCoroutine()
    {
        m_KittenAnimator.SetTrigger("Cry");

        int previousStepId = GameEventThreeStepsCurrentStep;
        int currentStepId = GetGameEventThreeStepsLevelProgress();
        // As in progress, the lower step is saved before the animation starts.
        GameEventThreeStepsCurrentStep = currentStepId;

        // Wait 0.5
        yield return new WaitForSeconds(0.5f);

        // Show the steps in reverse order
        for (int i = previousStepId; i >= currentStepId; i--)
        {
            m_GameEventStep[i].ShowProgress();
            yield return new WaitForSeconds(0.5f);
        }

        // Move kitten to the current level point
        m_KittenTransform.DOMove(m_GameEventStep[currentStepId].GetPointKitten(), TIME_MOVE_KITTEN)
            .OnComplete(delegate
        {
            m_KittenAnimator.SetTrigger("Idle");
        });

        // A regress never leads to WIN. It ends in either FAIL or WAIT.
        CheckShowGameEventThreeStepsFail();
    }

    /// <summary>
	/// Check whether game event three steps win.
	/// </summary>
	/// <returns>True if game event three steps done; otherwise, false.</returns>
	private bool CheckGameEventThreeStepWin()
    {
        // Step 3 comes just past the last point, so reaching it means all three steps are done.
        if (GameEventThreeStepsCurrentStep == 3)
        {
            GameEventThreeeStepsState = GameEventThreeStepsManagerState.WIN;
            return true;
        }

        return false;
    }

    /// <summary>
	/// Check and show the game event fail.
	/// </summary>
	private void CheckShowGameEventThreeStepsFail()
    {
        // This is the only path to FAIL. While the event is active, the state parks in WAIT and
        // Update keeps calling back here.
        if (!GameEventManager.Instance.IsGameEventActive(GameEventType.THREE_STEPS))
        {
            GameEventThreeeStepsState = GameEventThreeStepsManagerState.FAIL;
        }
        else
        {
            GameEventThreeeStepsState = GameEventThreeStepsManagerState.WAIT;
        }
    }

    /// <summary>
	/// Activation or deactivation of independent objects on the scene.
	/// </summary>
	/// <param name="value">True is activate; false is deactivate.</param>
	private void EnableDisableUI(bool value)
    {
        m_TimerGO.SetActive(value);
        m_BackButtonGO.SetActive(value);
        m_StartLevelButtonGO.SetActive(value);
    }

    private void Update()
    {
        // In WAIT the active check runs every frame, so the fail window appears on the frame the
        // event stops being active. FAIL then ends the polling, because the state is no longer
        // WAIT.
        if (GameEventThreeeStepsState == GameEventThreeStepsManagerState.WAIT)
        {
            CheckShowGameEventThreeStepsFail();
        }
    }

}
