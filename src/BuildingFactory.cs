/*
 * Ties a scene building to its upgrade records and shows one child object per sub-object level.
 * LoadUpgradeFromStart fetches the scene object, points its ViewBuilding at this factory, loads
 * the object and sub-object records into _building, hides every child and indexes it by name, then
 * shows the child named sub_object_name_upgrade_now. UpgradeObject later swaps that child for the
 * next level and saves the new level only when the task chain finishes, so LoadUpgradeFromStart
 * must run first.
 */
using System;
using System.Collections.Generic;
using Model;
using DG.Tweening;
using UnityEngine;
using NodeInspector.DialogueNodes;

public class BuildingFactory : IUpgradeObjectFactory
{
    /// <summary>
    /// Building children keyed by their own names; for example, child "Roof_2" is level 2 of
    /// sub-object "Roof".
    /// </summary>
    private Dictionary<string, GameObject> _allSubBuildingObject = new Dictionary<string, GameObject>();
    private GameObject _buildingObject;
    private ModelBuilding _building = new ModelBuilding();
    private DialogueSequence _nextAction;

    public BuildingFactory()
    {
    }

    public void LoadUpgradeFromStart(string name)
    {
        _buildingObject = ObjectsManager.GetGameObjectFormLocation(name);
        
        if (_buildingObject.GetComponent<ViewBuilding>() == null)
        {
            var viewBuilding = _buildingObject.AddComponent<ViewBuilding>();
            viewBuilding.buildingFactory = this;
        }
        else
        {
            _buildingObject.GetComponent<ViewBuilding>().buildingFactory = this;
        }

        CreateBuildingModel(ObjectRequest.GetObjectByObjectName(name));

        foreach (Transform subObject in _buildingObject.transform)
        {
            subObject.gameObject.SetActive(false);
            if(_allSubBuildingObject.ContainsKey(subObject.name)) Debug.LogError("Exists key: " + subObject.name);
            _allSubBuildingObject.Add(subObject.name, subObject.gameObject);
        }

        foreach (var subObject in _building.modelSubObject)
        {
            try
            {
                // A record without a matching child only logs an error, and the other sub-objects
                // still get their level shown.
                _allSubBuildingObject[subObject.sub_object_name + "_" + subObject.upgrade_now].SetActive(true);
            }
            catch (Exception e)
            {
                Debug.LogError("---- no subObject " + subObject.sub_object_name + "_" + subObject.upgrade_now);
            }
        }
    }

    
    private void CreateBuildingModel(ModelObject modelObject)
    {
        _building.modelObject = modelObject;
        _building.modelSubObject = ObjectRequest.GetAllSubObjectByObjectId(_building.modelObject.object_id);
    }

    public void UpgradeObject(int sub_object_id)
    {
        ModelSubObject modelSubObject = _building.modelSubObject.Find(x => x.sub_object_id == sub_object_id);

        // Example: with upgrade_now 1 and max_upgrade 3, this hides "Roof_1", sets the level to 2
        // and shows "Roof_2"; at level 3 only the error is logged.
        if (modelSubObject.upgrade_now < modelSubObject.max_upgrade)
        {
            _allSubBuildingObject[modelSubObject.sub_object_name + "_" + modelSubObject.upgrade_now].SetActive(false);
            modelSubObject.upgrade_now++;
            _allSubBuildingObject[modelSubObject.sub_object_name + "_" + modelSubObject.upgrade_now].SetActive(true);

            // Saving waits for the task chain to end, and each handler reads upgrade_now at that
            // point, so several upgrades before then all store the latest level.
            EventAllComplate.onFinishTaskChain += () =>
            {
                ObjectRequest.UpdateUpgradeNumberNow(modelSubObject.sub_object_name, modelSubObject.upgrade_now);
            };
        }
        else
        {
            Debug.LogError("[BuildingFactory:UpgradeObject]: Exceeded the maximum upgrade limit. " + modelSubObject.sub_object_name + "_" + (modelSubObject.upgrade_now + 1));
        }
    }

    public GameObject GetBuildinObj
    {
        get { return _buildingObject; }   
    }
    
}
