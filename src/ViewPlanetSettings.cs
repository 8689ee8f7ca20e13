/*
 * Serializable settings that the inspector can edit: a component holds one planet's list of
 * location objects, each with an unlock flag. Its Start does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class PlanetsSetting
{
    public List<LocationSetting> locationsSettings = new List<LocationSetting>();
}

[Serializable]
public class LocationSetting
{
    public GameObject location;

    public bool unlock;
}

public class ViewPlanetSettings : MonoBehaviour
{

    public PlanetsSetting planetsSetting = new PlanetsSetting();


    // Start is called before the first frame update
    void Start()
    {
        
    }
}
