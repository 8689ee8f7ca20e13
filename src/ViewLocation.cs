/*
 * Root of a loaded location. Enabling it registers it with the location manager, starts the
 * location audio and hands a loading coroutine to the screen transition. When the transition's
 * hide finishes, it starts background actions and a chain of startup windows. ShowWindowsQueue
 * walks fixed window names in order: to be continued, three-steps fail, king shell start,
 * three-steps start, chest unlock, then task select. Each step either pops its window and
 * continues from that window's deactivate event, or moves straight to the next step. Destroying
 * the object unloads the asset bundle stored on it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ViewLocation : UnityPoolObject
{
    [SerializeField]
    private eNameLocation m_Location;

    /// <summary>
    /// Unload(true) on destroy also unloads every asset loaded from this bundle.
    /// </summary>
    [HideInInspector]
    public AssetBundle ThisAssetBundle;

    /// <summary>
    /// Copied to the reward manager's delayed reward origin on each enable.
    /// </summary>
    public Vector3 chestsOriginPosition;

    //caustic effect move to there
    [SerializeField]
    private List<GameObject> _listGameObjectCaustic = new List<GameObject>();
    //other objrct
    private List<GameObject> _other = new List<GameObject>();

    //key for check is showed window last level
    private string showedWindowLastLevelKey = "ShowedWindowLastLevel";

    private void Awake()
    {
        CheckEnableCaustic();
    }

    public void Start()
    {
        GameManager.Instance.LocatioinManager.VievLocation = this;
    }

    /// <summary>
    /// Pool reuse path: it re-registers as the current location, and activating the object runs
    /// OnEnable again.
    /// </summary>
    public override void StartPush()
    {
        GameManager.Instance.LocatioinManager.VievLocation = this;

        gameObject.SetActive(true);
    }

    public void OnEnable()
    {
        GameEventManager.Instance.CheckServerGameEvent();

        AudioSystem.AudioManager.Instance.OnLocationStart(Location);
        AudioSystem.AudioManager.Instance.OnLocationEnable();

        AudioSystem.AudioPlayer.PlayMusicLooped(AudioSystem.eMusic.TA_Location_Main_Theme_Music);

        // Background actions and the window chain wait until the transition's hide has finished.
        GameManager.Instance.OnFinishHide += () =>
        {
            StartBackgroundActionOnLoadLocation();
            ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued);
        };

        // The loading coroutine is given to GameManager together with the dissolving-screen
        // transition.
        GameManager.Instance.OnEnableNewSceneDissolvingScreenImage(OnEnableCoroutine());

        GameManager.Instance.LocatioinManager.RewardManager.DelayedRewardOrigin.position = chestsOriginPosition;
    }

    
    private void StartBackgroundActionOnLoadLocation()
    {
        // Background actions get true only when no auto action will play and no chest reward is
        // pending.
        if ((!WillBePlayAutoAction()) && (!WillBeShowOpenChest()))
        {
            BackgroundActionsManager.StartActionOnLoadLocation(true);
        }
        else
        {
            BackgroundActionsManager.StartActionOnLoadLocation(false);
        }
    }


    private void CheckEnableCaustic()
    {
    }

    /// <summary>
    /// Asks the task panel only in location index 0 with between 2 and 15 completed tasks,
    /// inclusive.
    /// </summary>
    private bool NeedShowWindowTaskSelect()
    {
        if (((int)GameManager.Instance.LocatioinManager.GetActiveLoc == 0)
            && (TaskManager.Instance.GetComplateModelTask > 1)
            && (TaskManager.Instance.GetComplateModelTask < 16))
        {
            ViewWindowTaskPanel panel = UnityPoolManager.Instance
                .GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowTaskPanel)
                .GetViewWindow() as ViewWindowTaskPanel;
            if (panel.NeedShowWindowTaskSelect())
            {
                return true;
            }
        }
        return false;
    }

    public bool WillBeShowOpenChest()
    {
        List<Model.ModelRewardWithTime> allReward = RewardRequest.GetAllRewardWithTime();

        // A reward counts as a chest when the name of its DelayedRewardType is also a member name
        // of eChestType.
        Model.ModelRewardWithTime chestItem = allReward.Find(item =>
        {
            return System.Enum.IsDefined(typeof(eChestType), item.DelayedRewardType.ToString());
        });

        if (chestItem != null)
        {
            return true;
        }

        return false;
    }


    private bool WillBePlayAutoAction()
    {
        // True in location 0 with fewer than 2 completed tasks, or in any other location with no
        // completed task; for example, location 0 with 1 completed task gives true.
        if (((int)GameManager.Instance.LocatioinManager.GetActiveLoc == 0
            && TaskManager.Instance.GetComplateModelTask < 2)
            || ((int)GameManager.Instance.LocatioinManager.GetActiveLoc != 0
            && TaskManager.Instance.GetComplateModelTask < 1))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// This has a side effect: the first true result writes the flag, so later calls return false.
    /// It should only be asked when the window will really be shown. A missing key reads as 0.
    /// </summary>
    private bool WillBeShowWindowLastLevel()
    {
        if ((LevelDescription.Instance.IsLevelExist() == false) &&
            PlayerPrefs.GetInt(showedWindowLastLevelKey) == 0)
        {
            PlayerPrefs.SetInt(showedWindowLastLevelKey, 1);
            return true;
        }

        return false;
    }

    //active object in special order
    public void ShowWindows(LoadWindowManager.eWindowNameInLocation windowName)
    {
        ShowWindowsQueue(windowName);
    }

    private void ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation windowName)
    {
        // While an auto action will play, the whole chain is skipped, task select included.
        if (WillBePlayAutoAction())
        {
            return;
        }

        switch (windowName)
        {
            case LoadWindowManager.eWindowNameInLocation.WindowToBeContinued:
                if (WillBeShowWindowLastLevel())
                {
                    ViewWindowToBeContinued viewWindowToBeContinued = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued).GetViewWindow() as ViewWindowToBeContinued;
                    viewWindowToBeContinued.InitLastLevel();
                    // The handler is attached before Pop, so closing the window resumes the chain
                    // at the next step.
                    viewWindowToBeContinued.ViewWindowController.OnDeactivateWindowEvent += () =>
                    {
                        ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsFail);
                    };
                    UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued);
                }
                else
                {
                    ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsFail);
                }

                break;

            case LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsFail:
                if (GameEventThreeStepsManager.IsNeedShowDialogGameEventThreeStepsFail())
                {

                    ViewWindowGameEventThreeStepsFail viewWindowGameEventThreeStepsFail = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsFail).GetViewWindow() as ViewWindowGameEventThreeStepsFail;
                    viewWindowGameEventThreeStepsFail.ViewWindowController.OnDeactivateWindowEvent += () =>
                    {
                        ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowStartGameEventKingShell);
                    };
                    UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowGameEventThreeStepsFail);
                }
                else
                {
                    ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowStartGameEventKingShell);
                }

                break;

            case LoadWindowManager.eWindowNameInLocation.WindowStartGameEventKingShell:
                if (GameEventManager.Instance.CanStartNewGameEvent(GameEventType.KING_SHELLS))
                {
                    ViewWindowStartGameEventKingShell viewWindowStartGameEventKingShell = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowStartGameEventKingShell).GetViewWindow() as ViewWindowStartGameEventKingShell;
                    viewWindowStartGameEventKingShell.ViewWindowController.OnDeactivateWindowEvent += () =>
                    {
                        ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowStartGameEventThreeSteps);
                    };
                    UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowStartGameEventKingShell);
                }
                else
                {
                    ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowStartGameEventThreeSteps);
                }

                break;

            case LoadWindowManager.eWindowNameInLocation.WindowStartGameEventThreeSteps:
                if (GameEventManager.Instance.CanStartNewGameEvent(GameEventType.THREE_STEPS))
                {
                    // Total three-steps progress is reset before the start window is popped.
                    GameEventThreeStepsManager.ResetGameEventThreeStepsTotalProgress();

                    ViewWindowStartGameEventThreeSteps viewWindow = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowStartGameEventThreeSteps).GetViewWindow() as ViewWindowStartGameEventThreeSteps;
                    viewWindow.ViewWindowController.OnDeactivateWindowEvent += () =>
                    {
                        ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowChestUnlock);
                    };
                    UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowStartGameEventThreeSteps);
                }
                else
                {
                    ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowChestUnlock);
                }

                break;

            case LoadWindowManager.eWindowNameInLocation.WindowChestUnlock:
                // Same chest test as WillBeShowOpenChest, but it collects every match.
                List<Model.ModelRewardWithTime> model = RewardRequest.GetAllRewardWithTime();
                
                List<Model.ModelRewardWithTime> chestItems = model.FindAll(item =>
                {
                    return System.Enum.IsDefined(typeof(eChestType), item.DelayedRewardType.ToString());
                });

                // Opening a chest whose time is up ends the chain here; task select is not reached
                // from this call. A chest still locked waits for the player.
                if (chestItems.Count >= 1 && !GameManager.Instance.LocatioinManager.RewardManager.m_CurrentReward.IsLocked)
                {
                    GameManager.Instance.LocatioinManager.RewardManager.m_CurrentReward.Open();
                    return;
                }
                else
                {
                    ShowWindowsQueue(LoadWindowManager.eWindowNameInLocation.WindowTaskSelect);
                }
                break;

            // Last step: the chain ends here whether or not the task select is shown.
            case LoadWindowManager.eWindowNameInLocation.WindowTaskSelect:

                if (NeedShowWindowTaskSelect())
                {
                    ViewWindowTaskPanel panel = UnityPoolManager.Instance
                                    .GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowTaskPanel)
                                    .GetViewWindow() as ViewWindowTaskPanel;

                    panel.ShowWindowTaskSelect();
                }

                break;
        }

        
    }

    /// <summary>
    /// Loads all location windows and loads and upgrades objects, then yields one frame.
    /// </summary>
    private IEnumerator ILoadWindowAndObjectsBeforeStart()
    {
        LoadWindowManager.LoadAllWindowInLocation();

        ObjectsManager.LoadAndUpgradeObjectsBeforeStart();

        yield return null;
    }

    private IEnumerator LoadGameCoroutine()
    {
        // With no active task, the viewUIButtons state mark is switched on before the load
        // delegate runs.
        if (TaskManager.Instance.GetActiveTaskNodeBase == null)
        {
            ViewUIButtons.Instance.SetUIButtonState(ViewUIButtons.UIButtonStateControlMark.viewUIButtons, true);
        }

        yield return StartCoroutine(GameManager.Instance.InvokeIEnumeratorDelegate(GameManager.Instance.OnLoadLocationDelegate));
    }

    /// <summary>
    /// Order matters: windows and objects load first, then the camera snaps to its start position,
    /// and then the location-load delegate runs.
    /// </summary>
    private IEnumerator OnEnableCoroutine()
    {
        yield return StartCoroutine(ILoadWindowAndObjectsBeforeStart());

        MoveCamera.m_moveCamera.MoveCameraStartPositionImmediately();
        yield return StartCoroutine(LoadGameCoroutine());

        yield return null;
    }

    /// <summary>
    /// Background actions get true only when no task is active.
    /// </summary>
    public void PlayActionOnApplicationUnpause()
    {
        if (TaskManager.Instance.GetActiveTaskNodeBase == null)
        {
            BackgroundActionsManager.StartActionOnApplicationUnpause(true);
        }
        else
        {
            BackgroundActionsManager.StartActionOnApplicationUnpause(false);
        }
    }


    public void OnDestroy()
    {
        Debug.Log("UNLOAD LOCATION");

        if (ThisAssetBundle != null)
        {
            ThisAssetBundle.Unload(true);
        }
    }

    public eNameLocation Location { get { return this.m_Location; } }
}
