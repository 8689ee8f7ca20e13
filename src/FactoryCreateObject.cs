/*
 * Abstract contract for location object factories: create from a name and prefab, or from a stored
 * record at start or during play, and delete.
 */
using Model;
using UnityEngine;


public abstract class FactoryCreateObject 
{
    public abstract GameObject FactoryCreateObj(string nameObject, string prefabName, bool addObjInDB = false);
    public abstract GameObject FactoryCreateObjAtStartGame(ModelLocationObject modelLocationObject);
    public abstract GameObject FactoryCreateObj(ModelLocationObject modelLocationObject);
    public abstract void DeleteObj();
}
