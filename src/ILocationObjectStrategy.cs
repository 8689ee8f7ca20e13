using System.Collections.Generic;
using Model;

/// <summary>
/// Storage contract for objects placed in locations: fetch them by location id or list all user
/// records, add, update, delete or disable one, and clear the whole table.
/// </summary>
public interface ILocationObjectStrategy
{

    List<ModelLocationObject> GetAllObjByIdLocation(int idLocation);
    void AddNewObjInLocation(ModelLocationObject modelLocationObject);
    void DeleteObjFromLocation(ModelLocationObject modelLocationObject);
    void DisableObjFromLocation(ModelLocationObject modelLocationObject);

    void ClearTableLocationObject();

    List<ModelLocationObject> GetAllUserDBObject();
    void UpdateObjInLocation(ModelLocationObject modelLocationObject);
 }
