/*
 * Registers itself with GameManager as the active location manager, wires location-load callbacks,
 * places dialog and click-blocking overlays, and tears the location down. StartPush is the pool
 * entry point: it finds the reward component, loads profile data, keeps the object across scene
 * loads and rebuilds OnLoadLocationDelegate. Two teardown paths share a frame-spaced sequence.
 * UnloadLocationManager then destroys the view and this object, while DisableLocationManager keeps
 * both and only deactivates this object. The overlay helpers show their UI only while the
 * WindowSomeTimeLater window reports openingWindow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Loader;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Windows;
using LoaderProject;

public class LocationManager : UnityPoolObject
{
    [SerializeField]
    private Canvas canvas;
    [SerializeField]
    private Transform TransformCanvas;
    [SerializeField]
    private Button m_buttonNextDialog;
    [SerializeField]
    private GameObject m_blockClickAtPlayAction;
    [SerializeField]
    private GameObject m_DialoguePopUpPrefab;
    [SerializeField]
    private GameObject m_RewardCountMessagePrefab;

    private LocationRewardManager m_RewardManager;

    [SerializeField]
    private Transform m_ChestOrigin;
    private VewPopupWindowNewTask m_popupWindowNewTask;

    [SerializeField]
    private GameObject _canvasUIButtonSkip;

    [SerializeField]
    private ViewLocation _viewLocation;
    [SerializeField]
    private eLoadFrom _loadFrom;


    public ViewLocation VievLocation
    {
        get { return _viewLocation; }
        set { _viewLocation = value; }
    }
    public void GetScreenFromLocation()
    {
    }

    void Awake()
    {
        // Awake and StartPush both register this instance and look up the LocationRewardManager on
        // the same GameObject only if none was assigned, so either entry point leaves both set.
        GameManager.Instance.LocatioinManager = this;
        if (m_RewardManager == null)
        {
            m_RewardManager = gameObject.GetComponent<LocationRewardManager>();
        }
    }

    public virtual void OnEnable()
    {
        if (_viewLocation != null)
        {
            _viewLocation.gameObject.SetActive(true);
        }
    }

    // Use this for initialization
    void Start()
    {
        AudioSystem.AudioManager.Instance.AudioData.LoadWorldCommonSounds();
    }

    private bool isStartPush = false;
    public override void StartPush()
    {
        if (m_RewardManager == null)
        {
            m_RewardManager = gameObject.GetComponent<LocationRewardManager>();
        }
        isStartPush = true;
        GameManager.Instance.LocatioinManager = this;
        base.StartPush();
        Profile.LoadAllDataProfileModel();

        // Persists across scene loads; UnloadLocationManager destroys it explicitly.
        DontDestroyOnLoad(this);
        // Setting the delegate to null first drops handlers from any earlier push, so each push
        // subscribes TaskManager.OnPushTask and OnLocationInitialize exactly once instead of
        // stacking duplicates.
        GameManager.Instance.OnLoadLocationDelegate = null;
        GameManager.Instance.OnLoadLocationDelegate += gameObject.GetComponent<TaskManager>().OnPushTask;
        GameManager.Instance.OnLoadLocationDelegate += m_RewardManager.OnLocationInitialize;

        if (_viewLocation != null)
        {
            _viewLocation.gameObject.SetActive(true);
        }
    }

    public IEnumerator UnloadLocationManager()
    {
        // The teardown steps are started on GameManager, so that coroutine runs on GameManager
        // rather than on this object.
        yield return GameManager.Instance.StartCoroutine(IOnUnloadLocationManager());
        // The global reference is cleared before the object is destroyed, so GameManager never
        // points at a destroyed manager; the reward manager is nulled only after
        // IOnUnloadLocationManager has already called its OnLocationHide.
        GameManager.Instance.LocatioinManager = null;
        m_RewardManager = null;
        if (ViewDialogueCanvas.listCG != null)
        {
            ViewDialogueCanvas.listCG.Clear();
        }
        Destroy(gameObject);
    }


    /// <summary>
    /// Runs the lighter teardown and deactivates this object instead of destroying it; OnEnable or
    /// StartPush later reactivates the kept view.
    /// </summary>
    public IEnumerator DisableLocationManager()
    {
        yield return GameManager.Instance.StartCoroutine(IOnDisableLocationManager());
        if (ViewDialogueCanvas.listCG != null)
        {
            ViewDialogueCanvas.listCG.Clear();
        }
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Each step is separated by WaitForEndOfFrame, so the work spreads over several frames:
    /// background actions stop, rewards hide, windows, objects and assets go, and the view is
    /// destroyed last.
    /// </summary>
    public IEnumerator IOnUnloadLocationManager()
    {
        ActionManager.Instance.StopBackgroundAction(true);

        yield return new WaitForEndOfFrame();

        RewardManager.OnLocationHide();

        yield return new WaitForEndOfFrame();

        LoadWindowManager.DeleteAllWindowInLocation();

        yield return new WaitForEndOfFrame();

        ObjectsManager.DeleteAllObjectWithLocation();

        yield return new WaitForEndOfFrame();

        ObjectsManager.UnloadLocationsAssets();

        yield return new WaitForEndOfFrame();

        GameObject.Destroy(_viewLocation.gameObject);
    }

    /// <summary>
    /// Unlike the unload sequence, this deletes only the task panel and tutorial selection windows,
    /// merely disables the other location windows, and leaves the view in place.
    /// </summary>
    public IEnumerator IOnDisableLocationManager()
    {
        ActionManager.Instance.StopBackgroundAction(true);

        yield return new WaitForEndOfFrame();

        RewardManager.OnLocationHide();

        yield return new WaitForEndOfFrame();

        LoadWindowManager.DeleteWindowByName(LoadWindowManager.eWindowNameInLocation.WindowTaskPanel.ToString());
        LoadWindowManager.DeleteWindowByName(LoadWindowManager.eWindowNameInLocation.WindowForSelectObjectInTutorial.ToString());

        yield return new WaitForEndOfFrame();

        LoadWindowManager.DisableAllWindowInLocation();

        yield return new WaitForEndOfFrame();

        ObjectsManager.DeleteAllObjectWithLocation();

        yield return new WaitForEndOfFrame();

        ObjectsManager.UnloadLocationsAssets();

        yield return new WaitForEndOfFrame();
    }



    /// <summary>
    /// Nothing happens unless WindowSomeTimeLater is opening; then the action is never run.
    /// </summary>
    public void OnButtonNextDialog(Action action)
    {
        ViewWindowControllerBase view = (UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowSomeTimeLater));
        if (view.GetWindowState == eWindowState.openingWindow)
        {
            int count = m_buttonNextDialog.transform.parent.transform.childCount;
            // Using childCount as the index moves the button after its siblings; the skip canvas
            // is then moved last so it still draws above the button.
            m_buttonNextDialog.transform.SetSiblingIndex(count);
            m_buttonNextDialog.gameObject.SetActive(true);
            _canvasUIButtonSkip.transform.SetAsLastSibling();
            // The listener fires the action once, then hides the button and removes all listeners,
            // so the next call starts with a clean button.
            m_buttonNextDialog.onClick.AddListener(() =>
            {
                action();
                m_buttonNextDialog.gameObject.SetActive(false);
                m_buttonNextDialog.onClick.RemoveAllListeners();
            });
        }
    }

    /// <summary>
    /// Cancels a pending next-dialog action without running it.
    /// </summary>
    public void DeactivateButtonNextDialog()
    {
        m_buttonNextDialog.onClick.RemoveAllListeners();
        m_buttonNextDialog.gameObject.SetActive(false);
    }

    /// <summary>
    /// The blocker is shown only when activate is true and the window is opening; in every other
    /// case it ends up hidden.
    /// </summary>
    public void BlockClickAtPlayAction(bool activate)
    {
        ViewWindowControllerBase view = (UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowSomeTimeLater));
        if (view.GetWindowState == eWindowState.openingWindow)
        {
            int count = m_blockClickAtPlayAction.transform.parent.transform.childCount;
            m_blockClickAtPlayAction.transform.SetSiblingIndex(count);
            m_blockClickAtPlayAction.SetActive(activate);
            _canvasUIButtonSkip.transform.SetAsLastSibling();
        }
        else
        {
            m_blockClickAtPlayAction.SetActive(false);
        }
    }

    public Canvas GetCanvas
    {
        get { return canvas; }
    }

    public Transform GetTransformCanvas
    {
        get { return TransformCanvas; }
    }

    public GameObject DialoguePopUpPrefab { get { return m_DialoguePopUpPrefab; } }

    public Transform ChestOrigin { get { return m_ChestOrigin; } }

    public LocationRewardManager RewardManager
    {
        get { return m_RewardManager; }
        set { m_RewardManager = value; }
    }

    public GameObject RewardCountMessagePrefab
    {
        get { return m_RewardCountMessagePrefab; }
        set { m_RewardCountMessagePrefab = value; }
    }

    public eNameLocation GetActiveLoc
    {
        get { return _viewLocation.Location; }
    }

    public eLoadFrom LoadFrom { get { return _loadFrom; }}
}
