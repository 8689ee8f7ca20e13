/*
 * Reads every resource row and updates counts by name; the reset sets every count to zero but
 * keeps the rows.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// The user DB table resources: one count per eResource name.
/// </summary>
public class SQLiteResourcesRequestStrategy : IResourcesRequestStrategy
{
	public List<ModelResources> GetAllResources()
	{
		List<ModelResources> list = new List<ModelResources>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("select id, name, count from resources");
		while (query.Read())
		{
			list.Add(new ModelResources { id = query.GetInt32(0), name = query.GetString(1), count = query.GetInt32(2) });
		}

		query.Close();
		return list;
	}

	public void UpdateResources(ModelResources modelResource)
	{
		// Matched by name only, and the model's id is not used; a name with no row changes
		// nothing.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("update resources set count = @count where name = @name",
			("@count", modelResource.count), ("@name", modelResource.name)).CloseAndSync();
	}

	public void ResetAllResources()
	{
		// The rows remain, so later updates by name still find them.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("update resources set count = 0").CloseAndSync();
	}
}
