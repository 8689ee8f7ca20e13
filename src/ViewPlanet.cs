/*
 * Holds the globe's location markers and tracks which one is selected. InitializeLocations gives
 * each marker its state from the saved record at the same index and remembers the active one.
 * SelectedNewLocation demotes the previous marker to done, promotes the new one to current and
 * tells ViewControllerPlanets to show its name. Blocking disables the globe's SphereCollider and
 * makes SelectedNewLocation ignore calls that are not bypassed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

public class ViewPlanet : MonoBehaviour
{
    [SerializeField]
    private ViewButtonSettingInPlanet[] m_Locations;

    [SerializeField]
    private GlobeSphereController globeSphereController;
    public GlobeSphereController GetGlobeSphereController
    {
        get
        {
            return globeSphereController;
        }
    }

    private bool isBlockedSelectLocation = false;

    public ViewButtonSettingInPlanet currentSelectedLocation;
    public ViewControllerPlanets viewControllerPlanets;

    public ViewButtonSettingInPlanet[] Locations
    {
        get
        {
            return m_Locations;
        }
        set
        {
            m_Locations = value;
        }
    }

    public ViewButtonSettingInPlanet GetLocationScript(eNameLocation locationName)
    {
        // Maps a location to its marker by the index of its record in the saved list, so
        // m_Locations must be ordered like those records. A name with no record gives index -1 and
        // an IndexOutOfRangeException.
        ViewButtonSettingInPlanet result = m_Locations[RequestPlanet.GetInfoPlanetByNumber(0).FindIndex(item=> item.location_name == locationName)];
        return result;
    }

    public void SelectedNewLocation(ViewButtonSettingInPlanet selectedLocation, bool bypassBlockedSelectLocation = false)
    {
        // viewControllerPlanets must already be set, which ViewControllerPlanets.OnEnable does
        // before any selection.
        if (!bypassBlockedSelectLocation && isBlockedSelectLocation) return;
        if (currentSelectedLocation != null)
        {
            currentSelectedLocation.SetActiveButton(ViewButtonSettingInPlanet.eStateButton.done);
        }
        selectedLocation.SetActiveButton(ViewButtonSettingInPlanet.eStateButton.current);
        currentSelectedLocation = selectedLocation;
        viewControllerPlanets.SelectedLocation(currentSelectedLocation);

    }

    private void Start()
    {

    }

    public void BlockUpSelectLocation()
    {
        globeSphereController.gameObject.GetComponent<SphereCollider>().enabled = false;
        isBlockedSelectLocation = true;
        globeSphereController.BlockUpDrag();
    }

    public void UnBlockSelectLocation()
    {
        globeSphereController.gameObject.GetComponent<SphereCollider>().enabled = true;
        isBlockedSelectLocation = false;
        globeSphereController.UnBlockDrag();
    }

    

    public void InitializeLocations()
    {
        List<ModelInfoPlanet> infoPlanets = RequestPlanet.GetInfoPlanetByNumber(0);
        for (int i = 0; i < m_Locations.Length; i++)
        {
            ViewButtonSettingInPlanet.eStateButton state = ViewButtonSettingInPlanet.eStateButton.locked;
            // Markers past the end of the records stay locked. location_activate overrides
            // location_enable, and if several records are active, the last one becomes
            // currentSelectedLocation. Sounds are off for this initial state.
            if (i < infoPlanets.Count)
            {
                if (infoPlanets[i].location_enable ) state = ViewButtonSettingInPlanet.eStateButton.done;
                if (infoPlanets[i].location_activate)
                {
                    state = ViewButtonSettingInPlanet.eStateButton.current;
                    currentSelectedLocation = m_Locations[i];
                }
            }
            m_Locations[i].SetActiveButton(state, false);
            m_Locations[i].viewPlanet = this;
        }
    }
}
