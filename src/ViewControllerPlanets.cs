/*
 * Runs the planet screen where the player picks a location on a rotating globe and opens it.
 * OnEnable prepares the single ViewPlanet, gives it a back-reference to this controller and shows
 * the chapter label for its selected location. It then starts the screen dissolve, and hooks the
 * first tutorial step to it if the tutorial flag is unset. Start loads three windows onto the
 * canvas and turns the globe to face the selected location. It also wires the open button and lets
 * the unlock component check for new locations. OnDisable deletes those same windows by name.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Model;
using AssetBundles;

public class ViewControllerPlanets : MonoBehaviour
{
    [SerializeField]
    private GameObject _canvas = null;
    [SerializeField] Button m_btnOpenLocation = null;


    [SerializeField]
    private Transform planetControllerTransform;
    [SerializeField]
    private RectTransform planetsDataContainer;
    [SerializeField]
    public ViewPlanet viewplanet_01;

    [SerializeField]
    private Text m_TextPlay;

    [SerializeField]
    public UnlockNewLocationOnPlanet unlockNewLocation;

    [SerializeField]
    private Text locationName;
    /// <summary>
    /// The x value is the rich-text size of the chapter label line and y of the chapter name line;
    /// both are used only outside the CAFE_BAZAAR branch.
    /// </summary>
    [SerializeField]
    private Vector2 locationNameTextSize = new Vector2(100,140);
    private ViewButtonSettingInPlanet currentSelectedLocation;
    LoadAssetFromLocalCache loadPlanet = new LoadAssetFromLocalCache();
    public Button OpenLocationButton {
        get {
            return m_btnOpenLocation;
        }
    }

    /// <summary>
    /// A null location only hides the label and keeps the previous currentSelectedLocation.
    /// Otherwise the chapter number is the location's enum value plus one, so enum value 0 shows
    /// chapter 1.
    /// </summary>
    public void SelectedLocation(ViewButtonSettingInPlanet location)
    {
        if (location == null)
        {
            locationName.gameObject.SetActive(false);
            return;
        }
        else if (location != null && !locationName.gameObject.activeSelf)
        {
            locationName.gameObject.SetActive(true);
        }
        currentSelectedLocation = location;
        string loc = string.Empty;
        // CAFE_BAZAAR builds plain two-line text and passes it through TextEx.SetTextAndWrap.
        // Other stores use size tags instead; with the default (100,140) the result is
        // "<size=100>label</size>\n<size=140>name</size>".
        if (ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
        {
            loc = WrapperUILocalization.Instance.GetLabelChapter((int)currentSelectedLocation.GetLocationName() + 1) + "\n" + WrapperUILocalization.Instance.GetLabelChapterName((int)currentSelectedLocation.GetLocationName() + 1);
            TextEx.SetTextAndWrap(locationName, loc, false, Localization.IsIranStore());
        }
        else
        {
            loc = "<size=" + (int)locationNameTextSize.x + ">" + WrapperUILocalization.Instance.GetLabelChapter((int)currentSelectedLocation.GetLocationName() + 1) + "</size>\n";
            loc += "<size=" + (int)locationNameTextSize.y + ">" + WrapperUILocalization.Instance.GetLabelChapterName((int)currentSelectedLocation.GetLocationName() + 1) + "</size>";
            locationName.text = loc;
        }
    }
    /// <summary>
    /// Both block methods only forward to the planet, which owns location selection input.
    /// </summary>
    public void BlockUpSelectLocation()
    {
        viewplanet_01.BlockUpSelectLocation();
    }

    public void UnBlockSelectLocation()
    {
        viewplanet_01.UnBlockSelectLocation();
    }


    private enum ePlanets
    {
        PlanetBox_Earth,
        PlanetBox_Nibiru
    }
    private void OnEnable()
    {
        // Locations are initialized before currentSelectedLocation is read for the label.
        viewplanet_01.InitializeLocations();
        viewplanet_01.viewControllerPlanets = this;
        SelectedLocation(viewplanet_01.currentSelectedLocation);

        bool planetStateTutorial = PlayerPrefsRequest.GetBool(PlayerPlanetState.Flag_ExecutedTutorial_Planets.ToString());
        // Without the tutorial flag the start button is hidden, and Step_1 is subscribed to
        // OnFinishHide before the dissolve begins. Both branches start the same dissolve.
        if (!planetStateTutorial)
        {
            gameObject.GetComponent<TutorialPlanets>().GetBtnStartGameobject.SetActive(false);
            GameManager.Instance.OnFinishHide += gameObject.GetComponent<TutorialPlanets>().Step_1;
            GameManager.Instance.OnEnableNewSceneDissolvingScreenImage();
        }
        else if (planetStateTutorial == true)
        {
            GameManager.Instance.OnEnableNewSceneDissolvingScreenImage();
        }

        AudioSystem.AudioPlayer.PlayMusicLooped(AudioSystem.eMusic.TA_Location_Planet_Popup_Music, false);

    }
    private void Start()
    {
        // The canvas is the container's grandparent; when it is wider than 2700 units the
        // container is moved to its parent's origin, otherwise it keeps its scene position.
        RectTransform canvasRect = planetsDataContainer.parent.parent.GetComponent<RectTransform>();
        if (canvasRect.sizeDelta.x > 2700)
        {
            planetsDataContainer.localPosition = new Vector3(0, 0, 0);
        }

        // These three windows are removed by the same names in OnDisable.
        LoadWindowManager.LoadWindow("Window/Common/", _canvas.transform, LoadWindowManager.eLoadCommonWindow.WindowDownloadLocation.ToString());
        LoadWindowManager.LoadWindow("Window/Location/", _canvas.transform, LoadWindowManager.eWindowNameInLocation.WindowToBeContinued.ToString());
        LoadWindowManager.LoadWindow("Window/Location/", _canvas.transform, LoadWindowManager.eWindowNameInLocation.WindowExit.ToString());

        if (viewplanet_01.currentSelectedLocation != null)
        {
            // The collider center is rotated by the location's local rotation to get its point on
            // the globe. That point is turned into a yaw, which is set as the globe's world
            // rotation.
            Vector3 target = CalculateAngleOfPlacementLocationOnPlanet(Quaternion.Euler(viewplanet_01.currentSelectedLocation.gameObject.transform.localRotation.eulerAngles) * viewplanet_01.currentSelectedLocation.locationCollider.center);
            viewplanet_01.GetGlobeSphereController.gameObject.transform.rotation = Quaternion.Euler(target);
        }

        m_btnOpenLocation.onClick.AddListener(OpenLocation);

        TextEx.SetTextAndWrap(m_TextPlay, WrapperUILocalization.Instance.GetButtonPlay(), false, Localization.IsIranStore());
        m_TextPlay.font = Localization.GetCurrentFont;

        unlockNewLocation.viewControllerPlanets = this;
        unlockNewLocation.CheckNeedOpenNewLocation();
    }

    /// <summary>
    /// Only yaw is produced: the point is flattened onto the XZ plane and its unsigned angle from
    /// (0,0,-1) is negated when x is negative. For example, (1,0,0) gives 90, (-1,0,0) gives -90
    /// and (0,0,1) gives 180. A point straight above the center gives 0, since Unity's
    /// Vector3.Angle returns 0 for a near-zero vector.
    /// </summary>
    public Vector3 CalculateAngleOfPlacementLocationOnPlanet(Vector3 locationPosition)
    {
        Vector3 angle = new Vector3(0, 0, 0);
        Vector3 from = new Vector3(0, 0, -1);
        angle.y = Vector3.Angle(from, new Vector3(locationPosition.x, 0, locationPosition.z));
        if (locationPosition.x < 0)
        {
            angle.y *= -1;
        }

        return angle;
    }

    public ViewPlanet GetPlanetScript()
    {
        ViewPlanet resultPlanet = viewplanet_01;
        return resultPlanet;
    }

    private void OpenLocation()
    {
        WrapperUISound.Instance.PlaySound_ButtonClick();
        // A non-null path from GetPathFile for the lowercased location name takes the direct-load
        // branch. Otherwise the download window is shown.
        if (ObjectsManager.GetPathFile(viewplanet_01.currentSelectedLocation.GetLocationName().ToString().ToLower()) != null)
        {
            // The listener is removed so further clicks cannot queue another scene load.
            m_btnOpenLocation.onClick.RemoveListener(OpenLocation);
            // The activity timer and cached location load run when loading is shown, after the
            // scene load has begun.
            GameManager.Instance.OnShowLoading += () =>
            {
                MonitorActivityInLocations(viewplanet_01.currentSelectedLocation.GetLocationName().ToString());
                LoadWindowManager.LoadLocationFromCache(viewplanet_01.currentSelectedLocation.GetLocationName().ToString());
            };
            GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Location_01_01, 0);
        }
        else
        {
            // The pooled download window is configured with a close button and the old-chapter
            // text before it is popped.
            ViewWindowDownloadLocation viewWindowDownloadLocation = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowDownloadLocation).GetViewWindow() as ViewWindowDownloadLocation;
            viewWindowDownloadLocation.GetButtonClose.gameObject.SetActive(true);
            viewWindowDownloadLocation.SetTextInfo(WrapperUILocalization.Instance.GetLabelDownloadOldChapter());
            UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowDownloadLocation);
            viewWindowDownloadLocation.OnPressButtonDownload += () =>
            {
                // This runs before the flags change, so the outgoing location still reads as
                // active.
                MonitorActivityInLocations(viewplanet_01.currentSelectedLocation.GetLocationName().ToString());
                // Planet number 0 is the only planet queried. The active flag moves from the
                // current record to the selected one, and each change is saved separately; a
                // missing record is logged and skipped.
                List<ModelInfoPlanet> infoPlanets = RequestPlanet.GetInfoPlanetByNumber(0);
                ModelInfoPlanet currPlanetInfo = null;
                currPlanetInfo = infoPlanets.Find(item => item.location_activate == true);
                if (currPlanetInfo != null)
                {
                    currPlanetInfo.location_activate = false;
                    RequestPlanet.UpdateInfoPlanet(currPlanetInfo);
                }
                else
                {
                    Debug.LogError("[ViewControllerPlanets:OpenLocation]: No active location, when try to open old location. Old: " + viewplanet_01.currentSelectedLocation.GetLocationName().ToString());
                }
                currPlanetInfo = infoPlanets.Find(item => item.location_name == viewplanet_01.currentSelectedLocation.GetLocationName());
                if (currPlanetInfo != null)
                {
                    currPlanetInfo.location_activate = true;
                    RequestPlanet.UpdateInfoPlanet(currPlanetInfo);
                }
                else
                {
                    Debug.LogError("[ViewControllerPlanets:OpenLocation]: No location in UserDB, when try to open old location. New: " + viewplanet_01.currentSelectedLocation.GetLocationName().ToString());
                }
                // The game restarts after the records are updated, not after a scene load.
                GameManager.Instance.RestartGame();
            };
        }
    }

    /// <summary>
    /// With no active record this does nothing. Otherwise the active location's
    /// "time_last_activity_in_" timers are replaced by one stamped now, with start equal to finish.
    /// Then the new location's timers are deleted, which includes the one just added if both names
    /// match.
    /// </summary>
    public void MonitorActivityInLocations(string newActiveLocation)
    {
        List<ModelInfoPlanet> infoPlanets = RequestPlanet.GetInfoPlanetByNumber(0);
        ModelInfoPlanet currPlanetInfo = infoPlanets.Find(x => x.location_activate == true);
        if (currPlanetInfo != null)
        {
            TimerControlStrategy.DeleteAllTimerByType(eTimerControlType.time_last_activity_in_.ToString() + currPlanetInfo.location_name.ToString().ToLower());
            TimerControlStrategy.InsertNewTimer(new ModelTimeControl { start_timer = System.DateTime.Now.ToString(), finish_timer = System.DateTime.Now.ToString(), type_time = eTimerControlType.time_last_activity_in_.ToString() + currPlanetInfo.location_name.ToString().ToLower() });
            TimerControlStrategy.DeleteAllTimerByType(eTimerControlType.time_last_activity_in_.ToString() + newActiveLocation.ToLower());
        }
    }
    private void OnDisable()
    {
        // These deletions mirror the LoadWindow calls in Start.
        LoadWindowManager.DeleteWindowByName(LoadWindowManager.eLoadCommonWindow.WindowDownloadLocation.ToString());
        LoadWindowManager.DeleteWindowByName(LoadWindowManager.eWindowNameInLocation.WindowToBeContinued.ToString());
        LoadWindowManager.DeleteWindowByName(LoadWindowManager.eWindowNameInLocation.WindowExit.ToString());
    }
}
