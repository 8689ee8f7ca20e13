/*
 * Stores task rows in the user DB and reads them back through ReadTasks, which every query feeds
 * with SQL and parameters. Completion is stored as 1 or 0, and only 1 reads as done. SetTask
 * always inserts a new row, while UpdateTaks inserts a row or updates the existing one by task
 * name.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// The user DB table task: which tasks of which location are done, by task name.
/// </summary>
public class SQLiteTaskStrategy : ITaskStrategy
{
	/// <summary>
	/// Ends in a space so a where clause can be appended; ReadTasks reads the columns by index in
	/// this order.
	/// </summary>
	private const string SELECT_TASK = "select id, name_task, name_location, complate from task ";

	public List<ModelTask> GetAllTask(string nameLocation)
	{
		return ReadTasks(SELECT_TASK + "where name_location = @location", ("@location", nameLocation));
	}

	/// <summary>
	/// Adds the task and sets its id.
	/// </summary>
	public void SetTask(ModelTask modelTask)
	{
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("insert into task (name_task, name_location, complate) values (@name, @location, @complate)",
			("@name", modelTask.name_task), ("@location", modelTask.name_location), ("@complate", modelTask.complate ? 1 : 0)).CloseAndSync();
		// Relies on last_insert_rowid of the same connection, so no other insert may run between
		// the two calls.
		modelTask.id = (int)DataExtractor.Instance.SQLiteDBConnectorUserDB.GetLastInsertRowid();
	}

	/// <summary>
	/// Stores the completion of the task, adding its row when the task is not stored yet.
	/// </summary>
	public void UpdateTaks(ModelTask modelTask)
	{
		// SQLite rejects the on conflict clause unless name_task has a unique index; on a conflict
		// only complate changes, name_location stays as stored and modelTask.id is not set.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("insert into task (name_task, name_location, complate) values (@name, @location, @complate) " +
			"on conflict (name_task) do update set complate = excluded.complate",
			("@name", modelTask.name_task), ("@location", modelTask.name_location), ("@complate", modelTask.complate ? 1 : 0)).CloseAndSync();
	}

	public void UpdateTaksFromEditor(string nameTask, bool complatek)
	{
		// An update only, so a name with no row changes nothing.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("update task set complate = @complate where name_task = @name",
			("@complate", complatek ? 1 : 0), ("@name", nameTask)).CloseAndSync();
	}

	public void ResetAllTask()
	{
		// The rows stay in place, with complate set to 0.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("update task set complate = 0").CloseAndSync();
	}

	public List<ModelTask> GetAllComplateTask()
	{
		return ReadTasks(SELECT_TASK + "where complate = 1");
	}

	public bool IsTaskCompleted(string taskName)
	{
		// True when at least one row with that name is marked done.
		return ReadTasks(SELECT_TASK + "where name_task = @name and complate = 1", ("@name", taskName)).Count > 0;
	}

	private List<ModelTask> ReadTasks(string sql, params (string name, object value)[] parameters)
	{
		List<ModelTask> list = new List<ModelTask>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(sql, parameters);
		while (query.Read())
		{
			list.Add(new ModelTask { id = query.GetInt32(0), name_task = query.GetString(1), name_location = query.GetString(2), complate = query.GetInt32(3) == 1 });
		}

		query.Close();
		return list;
	}
}
