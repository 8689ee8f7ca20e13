/*
 * Storage contract for objects and their sub-objects. It covers lookups by id or name, listing the
 * sub-objects of an object, reading upgrade info per sub-object, setting or resetting upgrade
 * numbers, and listing created upgrades.
 */
using System.Collections.Generic;
using Model;

public interface IObjectRequestStrategy
{

    List<ModelObject> GetAllInfoAboutObject();
    ModelObject GetObjectFromObjectId(int id);
    ModelObject GetObjectByObjecName(string name);

    ModelSubObject GetSubObjectInfoBySubObjecName(string name);

    List<ModelSubObject> GetAllSubObjectByObjectId(int id);
    ModelSubObject GetSubObjectFromSubObjectId(int id);
    ModelSubObjectUpgrade GetSubObjectUpgradeFromSubObjectName(string sub_object_name);

    void UpdateUpgradeNumberNow(string sub_object_name, int numberUpgrade);
    void ResetUpgradeAllObject();

    List<ModelSubObject> GetAllCareateSubObjectUpgrade();
}
