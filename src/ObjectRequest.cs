/*
 * Gives callers static access to the building and sub-object data. Each method forwards to a
 * single SQLiteObjectRequestStrategy, so results and persistence come entirely from that strategy.
 * The names of the lookups pass through unchanged, including GetObjectByObjecName.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// Static facade over the buildings and the upgrade level of their parts.
/// </summary>
public static class ObjectRequest
{
	/// <summary>
	/// The strategy is created once by the static initializer and shared by every call for the
	/// lifetime of the app domain.
	/// </summary>
	static IObjectRequestStrategy strategy = new SQLiteObjectRequestStrategy();

	public static List<ModelObject> GetAllInfoAboutObject()
	{
		return strategy.GetAllInfoAboutObject();
	}

	public static ModelObject GetObjectFromObjectId(int id)
	{
		return strategy.GetObjectFromObjectId(id);
	}

	public static ModelObject GetObjectByObjectName(string name)
	{
		return strategy.GetObjectByObjecName(name);
	}

	/// <summary>
	/// TaskUpgradeObject uses this name lookup to get the sub_object_id that it passes to the
	/// building factory.
	/// </summary>
	public static ModelSubObject GetSubObjectInfoBySubObjecName(string name)
	{
		return strategy.GetSubObjectInfoBySubObjecName(name);
	}

	public static List<ModelSubObject> GetAllSubObjectByObjectId(int id)
	{
		return strategy.GetAllSubObjectByObjectId(id);
	}

	public static ModelSubObject GetSubObjectFromSubObjectId(int id)
	{
		return strategy.GetSubObjectFromSubObjectId(id);
	}

	public static ModelSubObjectUpgrade GetSubObjectUpgradeFromSubObjectName(string sub_object_name)
	{
		return strategy.GetSubObjectUpgradeFromSubObjectName(sub_object_name);
	}

	/// <summary>
	/// Writes the upgrade level of one sub-object, chosen by name, through the strategy.
	/// </summary>
	public static void UpdateUpgradeNumberNow(string sub_object_name, int numberUpgrade)
	{
		strategy.UpdateUpgradeNumberNow(sub_object_name, numberUpgrade);
	}

	/// <summary>
	/// Resets the upgrade state of every object through the strategy.
	/// </summary>
	public static void ResetUpgradeAllObject()
	{
		strategy.ResetUpgradeAllObject();
	}

	public static List<ModelSubObject> GetAllCareateSubObjectUpgrade()
	{
		return strategy.GetAllCareateSubObjectUpgrade();
	}
}
