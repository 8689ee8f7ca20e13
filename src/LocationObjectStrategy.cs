/*
 * Static facade over a single SQLite location-object strategy, created on first use. Each method
 * passes the model on to the strategy.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public static class LocationObjectStrategy
{
	static ILocationObjectStrategy strategy = new LocationObjectRequestSQLite();

	public static List<ModelLocationObject> GetAllObjByIdLocation(int idLocation)
	{
		return strategy.GetAllObjByIdLocation(idLocation);
	}

	public static void AddNewObjInLocation(ModelLocationObject modelLocationObject, int idLocation)
	{
		strategy.AddNewObjInLocation(modelLocationObject);
	}
 
	public static void ClearTableLocationObject()
	{
		strategy.ClearTableLocationObject();
	}
	
	/// <summary>
	/// The outcome depends on type_create_object: a template object gets a disabled user row, while
	/// an object created during play is deleted.
	/// </summary>
	public static void DisableObjFromLocation( ModelLocationObject modelLocationObject)
	{
		strategy.DisableObjFromLocation(modelLocationObject);
	}

	public static List<ModelLocationObject> GetAllUserDBObject()
	{
		return strategy.GetAllUserDBObject();
	}
	
	public static void UpdateObjInLocation( ModelLocationObject modelLocationObject)
	{
		strategy.UpdateObjInLocation(modelLocationObject);
	}
}
