/*
 * Reads buildings and their parts from the user DB through two row readers, ReadObjects and
 * ReadSubObjects, which every lookup feeds with SQL and named parameters. Single-row lookups take
 * the first row with Find(x => true), which gives null when nothing matches. Writes change only
 * upgrade_now, either for one part by name or for every part back to zero.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// Buildings (user DB table object) and their parts (table sub_object) with the level each part is
/// upgraded to.
/// </summary>
public class SQLiteObjectRequestStrategy : IObjectRequestStrategy
{
	/// <summary>
	/// Ends in a space so a where clause can be appended; ReadSubObjects reads the columns by index
	/// in exactly this order.
	/// </summary>
	private const string SELECT_SUB_OBJECT = "select sub_object_id, object_id, sub_object_name, upgrade_now, max_upgrade from sub_object ";

	public List<ModelObject> GetAllInfoAboutObject()
	{
		return ReadObjects("select object_id, object_name from object");
	}

	public ModelObject GetObjectFromObjectId(int id)
	{
		// If several rows share the id, the first one returned is used.
		return ReadObjects("select object_id, object_name from object where object_id = @id", ("@id", id)).Find(x => true);
	}

	public ModelObject GetObjectByObjecName(string name)
	{
		return ReadObjects("select object_id, object_name from object where object_name = @name", ("@name", name)).Find(x => true);
	}

	public ModelSubObject GetSubObjectInfoBySubObjecName(string name)
	{
		return ReadSubObjects(SELECT_SUB_OBJECT + "where sub_object_name = @name", ("@name", name)).Find(x => true);
	}

	public List<ModelSubObject> GetAllSubObjectByObjectId(int id)
	{
		return ReadSubObjects(SELECT_SUB_OBJECT + "where object_id = @id", ("@id", id));
	}

	public ModelSubObject GetSubObjectFromSubObjectId(int id)
	{
		return ReadSubObjects(SELECT_SUB_OBJECT + "where sub_object_id = @id", ("@id", id)).Find(x => true);
	}

	public ModelSubObjectUpgrade GetSubObjectUpgradeFromSubObjectName(string sub_object_name)
	{
		ModelSubObject subObject = GetSubObjectInfoBySubObjecName(sub_object_name);
		// Copies only the name and the current level; null passes through when no part has that
		// name.
		return subObject == null ? null : new ModelSubObjectUpgrade { sub_object_name = subObject.sub_object_name, upgrade_now = subObject.upgrade_now };
	}

	public void UpdateUpgradeNumberNow(string sub_object_name, int numberUpgrade)
	{
		// Matches by name, so an unknown name changes no row; the number is written as given,
		// without comparing it to max_upgrade.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("update sub_object set upgrade_now = @upgrade where sub_object_name = @name",
			("@upgrade", numberUpgrade), ("@name", sub_object_name)).CloseAndSync();
	}

	public void ResetUpgradeAllObject()
	{
		// Keeps every row and its max_upgrade; only the current level goes back to 0.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("update sub_object set upgrade_now = 0").CloseAndSync();
	}

	/// <summary>
	/// The parts upgraded at least once.
	/// </summary>
	public List<ModelSubObject> GetAllCareateSubObjectUpgrade()
	{
		return ReadSubObjects(SELECT_SUB_OBJECT + "where upgrade_now > 0");
	}

	private List<ModelObject> ReadObjects(string sql, params (string name, object value)[] parameters)
	{
		List<ModelObject> list = new List<ModelObject>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(sql, parameters);
		// Read must advance before the first Get call; an empty result leaves the list empty.
		while (query.Read())
		{
			list.Add(new ModelObject { object_id = query.GetInt32(0), object_name = query.GetString(1) });
		}

		// Releases the reader and its command before the list is returned.
		query.Close();
		return list;
	}

	private List<ModelSubObject> ReadSubObjects(string sql, params (string name, object value)[] parameters)
	{
		List<ModelSubObject> list = new List<ModelSubObject>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(sql, parameters);
		while (query.Read())
		{
			list.Add(new ModelSubObject
			{
				sub_object_id = query.GetInt32(0),
				object_id = query.GetInt32(1),
				sub_object_name = query.GetString(2),
				upgrade_now = query.GetInt32(3),
				max_upgrade = query.GetInt32(4)
			});
		}

		query.Close();
		return list;
	}
}
