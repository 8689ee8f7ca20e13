/*
 * Builds location objects from stored ModelLocationObject records, or records an already placed
 * object as a new entry. Both record-based entry points go through LoadAndCreateObj, which clones
 * the named prefab under the location manager. They then apply the record's transform and attach a
 * ViewCommonObject holding the record, with handling chosen by type_create_object and the object's
 * tag. The name-based overload instead describes the GameObject passed to the constructor and
 * hands that record to LocationObjectStrategy, so it needs that constructor.
 */
using Model;
using UnityEngine;

public class CommonObjFactoryOnLocation : FactoryCreateObject
{
    /// <summary>
    /// Existing scene object that the name-based FactoryCreateObj records and returns; only the
    /// one-argument constructor sets it.
    /// </summary>
    public GameObject obj;

    public CommonObjFactoryOnLocation()
    {
    }

    public CommonObjFactoryOnLocation(GameObject obj)
    {
        this.obj = obj;
    }

    /// <summary>
    /// create edited objects on the Original scene.
    /// </summary>
    /// <param name="modelLocationObject"></param>
    /// <returns></returns>
    public override GameObject FactoryCreateObjAtStartGame(ModelLocationObject modelLocationObject)
    {
        // Enum.Parse throws ArgumentException when type_create_object is not a member name of
        // eTypeCreateObject.
        eTypeCreateObject typeCreateObject =
            (eTypeCreateObject) System.Enum.Parse(typeof(eTypeCreateObject), modelLocationObject.type_create_object);

        GameObject objBase = null;

        switch (typeCreateObject)
        {
            // Objects placed at start get full position, scale and rotation from the record, but
            // only when enable_object_at_start_game is true.
            case eTypeCreateObject.baseObjectAtStartFirstGame:
                if (modelLocationObject.enable_object_at_start_game == true)
                {
                    objBase = LoadAndCreateObj(modelLocationObject);

                    if (objBase != null)
                    {
                        objBase.transform.position = new Vector3((float) modelLocationObject.pos_x,
                            (float) modelLocationObject.pos_y, (float) modelLocationObject.pos_z);
                        objBase.transform.localScale = new Vector3((float) modelLocationObject.scale_x,
                            (float) modelLocationObject.scale_y, (float) modelLocationObject.scale_z);
                        objBase.transform.localRotation = Quaternion.Euler((float) modelLocationObject.rotation_x,
                            (float) modelLocationObject.rotation_y, (float) modelLocationObject.rotation_z);
                        objBase.AddComponent<ViewCommonObject>().ModelLocationObject = modelLocationObject;
                    }
                }

                break;
            case eTypeCreateObject.dynamicCreateObjectAtPlayGame:
                if (modelLocationObject.enable_object_at_start_game == true)
                {
                    objBase = LoadAndCreateObj(modelLocationObject);
                    if (objBase != null)
                    {
                        // Things take the stored position and rotation but keep the prefab's
                        // scale.
                        if (objBase.tag == eTagsObjectsInScene.Thing.ToString())
                        {
                            objBase.transform.position = new Vector3((float) modelLocationObject.pos_x,
                                (float) modelLocationObject.pos_y, (float) modelLocationObject.pos_z);
                            objBase.transform.localRotation = Quaternion.Euler((float) modelLocationObject.rotation_x,
                                (float) modelLocationObject.rotation_y, (float) modelLocationObject.rotation_z);
                            objBase.AddComponent<ViewCommonObject>().ModelLocationObject = modelLocationObject;
                        }

                        if (objBase.tag == eTagsObjectsInScene.Fish.ToString())
                        {
                            // Fish ignore the stored position and start at a random volume point
                            // requested with depth range 0.2 to 0.8, then get their AI component
                            // enabled if they have one.
                            var findedPoz =  NavigationVolume.Instance.GetRandomPointInsideInDepthRange(0.2f,0.8f);
                            objBase.transform.position = findedPoz;
                            var ai = objBase.GetComponent<AI.CommonFishAI>();
                            if (ai != null)
                                ai.enabled = true;
                            objBase.AddComponent<ViewCommonObject>().ModelLocationObject = modelLocationObject;
                        }
                    }
                }

                break;
        }

        // Null when the object is disabled at start, the prefab is missing, or the type matches
        // neither case.
        return objBase;
    }

    public override GameObject FactoryCreateObj(ModelLocationObject modelLocationObject)
    {
        eTypeCreateObject typeCreateObject = (eTypeCreateObject)System.Enum.Parse(typeof(eTypeCreateObject), modelLocationObject.type_create_object);
        GameObject objBase = null;

        // Unlike the start-game path, enable_object_at_start_game is not checked here, and only
        // Fish-tagged clones get the record's transform and view component; other tags are
        // returned as plain clones.
        objBase = LoadAndCreateObj(modelLocationObject);
        if (objBase != null)
        {
            if (objBase.tag == eTagsObjectsInScene.Fish.ToString())
            {
                objBase.transform.position = new Vector3((float)modelLocationObject.pos_x,
                    (float)modelLocationObject.pos_y, (float)modelLocationObject.pos_z);
                objBase.transform.localRotation = Quaternion.Euler((float)modelLocationObject.rotation_x,
                    (float)modelLocationObject.rotation_y, (float)modelLocationObject.rotation_z);
                var ai = objBase.GetComponent<AI.CommonFishAI>();
                if (ai != null)
                    ai.enabled = true;
                objBase.AddComponent<ViewCommonObject>().ModelLocationObject = modelLocationObject;
            }
        }

        return objBase;
    }

    /// <summary>
    /// loading objects and creating them on edited scenes
    /// </summary>
    /// <param name="modelLocationObject"></param>
    /// <returns></returns>
    private GameObject LoadAndCreateObj(ModelLocationObject modelLocationObject)
    {
        // Looks up the prefab by prefab_name; a missing prefab logs the name and yields null,
        // which every caller checks.
        GameObject objBase = (GameObject) ObjectsManager.GetCharacters(modelLocationObject.prefab_name);

        if (objBase == null)
        {
            Debug.LogError("name " + modelLocationObject.prefab_name);
            return null;
        }

        // The clone is parented under the location manager's GameObject, named after name_object
        // rather than the prefab, and activated whatever the prefab's own active state.
        objBase = (GameObject) GameObject.Instantiate(objBase);
        objBase.transform.SetParent(((GameManager.Instance.LocatioinManager) as MonoBehaviour).gameObject.transform);
        objBase.name = modelLocationObject.name_object;
        objBase.SetActive(true);

        return objBase;
    }

    /// <summary>
    /// Creating objects on an open scene (this method is used by the object's constructor scripts
    /// </summary>
    /// <param name="name"></param>
    /// <param name="prefabName"></param>
    public override GameObject FactoryCreateObj(string name, string prefabName, bool addObjInDB = false)
    {
        // When addObjInDB is false nothing is recorded and obj is returned as is; name and
        // prefabName are used only for the record.
        if (addObjInDB == true)
        {
            var modelLocationObject = new ModelLocationObject();
            modelLocationObject.name_object = name;
            modelLocationObject.prefab_name = prefabName;
            modelLocationObject.location_id = ObjectsManager.GetActiveLocationId;
            // The record is marked dynamic with upgrade id 1, so on a later start it is recreated
            // through the dynamicCreateObjectAtPlayGame branch.
            modelLocationObject.object_upgrade_id = 1;
            modelLocationObject.type_create_object = eTypeCreateObject.dynamicCreateObjectAtPlayGame.ToString();
            // Position and rotation are taken in world space from obj, not from a newly created
            // clone.
            modelLocationObject.pos_x = obj.transform.position.x;
            modelLocationObject.pos_y = obj.transform.position.y;
            modelLocationObject.pos_z = obj.transform.position.z;
            modelLocationObject.rotation_x = obj.transform.rotation.eulerAngles.x;
            modelLocationObject.rotation_y = obj.transform.rotation.eulerAngles.y;
            modelLocationObject.rotation_z = obj.transform.rotation.eulerAngles.z;
            modelLocationObject.enable_object_at_start_game = true;

            // Fish and Thing objects reuse an existing ViewCommonObject or add one, so the object
            // ends up with a single view holding the new record; other tags get no view.
            if (obj.tag == eTagsObjectsInScene.Fish.ToString())
            {
                var viewCommonObject = obj.GetComponent<ViewCommonObject>();

                if (viewCommonObject != null)
                {
                    viewCommonObject.ModelLocationObject = modelLocationObject;
                }
                else
                {
                    obj.AddComponent<ViewCommonObject>().ModelLocationObject = modelLocationObject;
                }
            }

            if (obj.tag == eTagsObjectsInScene.Thing.ToString())
            {
                var viewCommonObject = obj.GetComponent<ViewCommonObject>();

                if (viewCommonObject != null)
                {
                    viewCommonObject.ModelLocationObject = modelLocationObject;
                }
                else
                {
                    obj.AddComponent<ViewCommonObject>().ModelLocationObject = modelLocationObject;
                }
            }

            LocationObjectStrategy.AddNewObjInLocation(modelLocationObject, 1);
        }

        return obj;
    }

    public override void DeleteObj()
    {
    }
}
