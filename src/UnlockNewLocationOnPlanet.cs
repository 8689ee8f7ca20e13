/*
 * Unlocks the saved location flagged need_unlock when the planet screen starts. If ObjectsManager
 * has a path for it, the unlock runs at once. Otherwise, once the planets tutorial has run and the
 * game database lists the location, the download window opens and the game restarts when that
 * window is deactivated. Unlocking clears the previously active record and destroys its pooled
 * view, marks the new record enabled (and active if it is to be current), saves both, then tweens
 * the globe so the location faces -Z. Earth skips the tween.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UnlockNewLocationOnPlanet : MonoBehaviour
{
    public ViewControllerPlanets viewControllerPlanets = null;
    public float planetRotationTime = 1;

    public void CheckNeedOpenNewLocation()
    {
        ModelInfoPlanet locationInfo = null;
        // First saved record flagged need_unlock; null when there is none, and then neither branch
        // below runs.
        locationInfo = RequestPlanet.GetInfoPlanetByNumber(0).Find(item => item.need_unlock == true);
        List<ModelInfoLocationInGameDB> locationNames = RequestPlanet.GetAllInfoPlanetsInGameDB();

        if (locationInfo != null && ObjectsManager.GetPathFile(locationInfo.location_name.ToString().ToLower()) != null)
        {
            eNameLocation enLocation = locationInfo.location_name;
            UnlockNewLocation(enLocation);
        }
        else if (locationInfo != null && locationInfo.need_unlock && PlayerPrefsRequest.GetBool(PlayerPlanetState.Flag_ExecutedTutorial_Planets.ToString()) &&
                locationNames.Find(x => x.name_location == locationInfo.location_name.ToString()) != null)
        {
            ViewWindowControllerBase downloadLocationWindow = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowDownloadLocation);
            UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowDownloadLocation);
            downloadLocationWindow.OnDeactivateWindowEvent += () =>
            {
                GameManager.Instance.RestartGame();
            };
        }
    }

    public void UnlockNewLocation(eNameLocation locationName, bool setCurrent = true)
    {
        bool needRotate = true;
        if (locationName == eNameLocation.Earth)
        {
            needRotate = false;
        }
        if (setCurrent)
        {
            // Must run before ShowUnlockNewLocation: it stamps the last-activity timer of the
            // record still flagged location_activate, and ShowUnlockNewLocation clears that flag.
            viewControllerPlanets.MonitorActivityInLocations(locationName.ToString());
        }
        ShowUnlockNewLocation(viewControllerPlanets.GetPlanetScript().GetLocationScript(locationName), setCurrent, needRotate);
    }
    private void ShowUnlockNewLocation(ViewButtonSettingInPlanet location, bool setCurrent = false, bool needRotate = true)
    {
        ViewButtonSettingInPlanet.eStateButton locationState = ViewButtonSettingInPlanet.eStateButton.done;
        List<ModelInfoPlanet> infoPlanets = RequestPlanet.GetInfoPlanetByNumber(0);
        ModelInfoPlanet currPlanetInfo = infoPlanets.Find(item => item.location_activate == true);
        // The previously active record is deactivated, its pooled location view is torn down and
        // the record is saved before the new one is flagged, so the old one does not stay active
        // beside it.
        if (currPlanetInfo != null)
        {
            currPlanetInfo.location_activate = false;
            ViewLocation chapterObject = UnityPoolManager.Instance.GetBaseWindowObject(currPlanetInfo.location_name) as ViewLocation;
            GameObject instance = null;
            if (chapterObject != null)
            {
                chapterObject.OnDestroy();
                instance = chapterObject.gameObject;
            }
            UnityPoolManager.Instance.DeleteObjectFromPool(currPlanetInfo.location_name);
            GameObject.Destroy(instance);
            RequestPlanet.UpdateInfoPlanet(currPlanetInfo);
        }
        ModelInfoPlanet planetInfo = infoPlanets.Find(item => item.location_name == location.GetLocationName());
        planetInfo.location_enable = true;
        planetInfo.need_unlock = false;
        if (setCurrent)
        {
            planetInfo.location_activate = true;
            locationState = ViewButtonSettingInPlanet.eStateButton.current;
            // Passes the bypass flag so this selection goes through even while ViewPlanet's
            // selection block is set.
            viewControllerPlanets.GetPlanetScript().SelectedNewLocation(viewControllerPlanets.GetPlanetScript().GetLocationScript(location.GetLocationName()), true);
        }
        RequestPlanet.UpdateInfoPlanet(planetInfo);
        if (needRotate)
        {
            // Selection and the open button are disabled for the tween and restored in OnComplete,
            // so nothing can be picked while the globe turns.
            viewControllerPlanets.BlockUpSelectLocation();
            viewControllerPlanets.OpenLocationButton.gameObject.SetActive(false);
            // The collider centre rotated by the marker's local rotation gives the marker's
            // position. The returned Euler angle turns the globe so that point lands on the -Z
            // side.
            Vector3 target = viewControllerPlanets.CalculateAngleOfPlacementLocationOnPlanet(Quaternion.Euler(location.gameObject.transform.localRotation.eulerAngles) * location.locationCollider.center);
            viewControllerPlanets.viewplanet_01.GetGlobeSphereController.gameObject.transform.DORotate(target, planetRotationTime).OnComplete(() =>
            {
                location.SetActiveButton(locationState, true);
                viewControllerPlanets.UnBlockSelectLocation();
                viewControllerPlanets.OpenLocationButton.gameObject.SetActive(true);
                viewControllerPlanets.UnBlockSelectLocation();
            });
        }
        else
        {
            location.SetActiveButton(locationState, true);
        }
    }
}
