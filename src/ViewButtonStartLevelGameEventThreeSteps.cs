/*
 * Start button for the three-steps game event. It loads the event level and shows its number. When
 * pressed with lives left, it opens the Match3 intro only if the event is active and the loaded
 * level is the next step; if no event level remains, it shows the to-be-continued window.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewButtonStartLevelGameEventThreeSteps : MonoBehaviour
{
    [SerializeField]
    private Button buttonStartLevel;
    [SerializeField]
    private Text m_numberLevel;

    // Use this for initialization
    void Start()
    {
        LevelDescription.Instance.LoadLevel(true);
        m_numberLevel.SetTextAndWrap(LevelDescription.Instance.GetCurrentLoadedSimpleGameEventLevel().ToString(), false, Localization.IsIranStore());
    }

    private void Awake()
    {
        buttonStartLevel.onClick.AddListener(OnButtonStartLevel);
    }

    private void OnButtonStartLevel()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        if (Profile.GetProfileModel.life_count > 0)
        {
            if (LevelDescription.Instance.IsLevelGameEventThreeStepsExist())
            {
                // Example: with current step 2, only loaded level 3 opens the intro; any other
                // combination does nothing.
                if (GameEventManager.Instance.IsGameEventActive(GameEventType.THREE_STEPS) && GameEventThreeStepsManager.GameEventThreeStepsCurrentStep + 1 == LevelDescription.Instance.GetCurrentLoadedSimpleGameEventLevel())
                {
                    ViewWindowMatch3Intro view = (UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro).GetViewWindow()) as ViewWindowMatch3Intro;
                    view.Initialize();
                    UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro);

                    view.OnStartGameAction += () =>
                    {
                        GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Match3Scene, 0f);
                    };
                }
            }
            else
            {
                // No event level remains, so the last-level variant of the to-be-continued window
                // is shown.
                ViewWindowToBeContinued view = (UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued).GetViewWindow()) as ViewWindowToBeContinued;
                view.InitLastLevel();
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued.ToString());
            }
        }
    }
}
