using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using UnityEngine;

/// <summary>
/// One SQLite database file under persistentDataPath, opened with Mono.Data.Sqlite. A missing file
/// is first copied from the one shipped under streamingAssetsPath.
/// </summary>
public class SQLiteDBConnector : IDBConnector
{
	private readonly string m_FileName;
	private readonly string m_ShippedFileName;
	private SqliteConnection m_Connection;
	private string m_Path;

	public SQLiteDBConnector(string fileName, string shippedFileName)
	{
		m_FileName = fileName;
		m_ShippedFileName = shippedFileName;
	}

	/// <summary>
	/// Does nothing when this file is already open; another persistentDataPath reopens.
	/// </summary>
	public void Connect()
	{
		string path = Application.persistentDataPath + m_FileName;
		if (AvailableForWork() && m_Path == path)
			return;

		Disconnect();
		if (!File.Exists(path))
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.Copy(Application.streamingAssetsPath + m_ShippedFileName, path);
		}

		m_Path = path;
		m_Connection = new SqliteConnection("Data Source=" + path + ";Version=3;");
		m_Connection.Open();
	}

	public bool AvailableForWork()
	{
		return m_Connection != null && m_Connection.State == ConnectionState.Open;
	}

	public void CheckState()
	{
		if (!AvailableForWork())
			Connect();
	}

	public void Disconnect()
	{
		if (m_Connection != null)
		{
			m_Connection.Dispose();
			m_Connection = null;
		}
	}

	/// <summary>
	/// Runs the SQL at once (a write is done when this returns) and gives its rows; parameters are
	/// bound by name, e.g. ("@key", key). Several results may be open at the same time.
	/// </summary>
	public IDBQuery PerformRequest(string request, params (string name, object value)[] parameters)
	{
		CheckState();
		SqliteCommand command = m_Connection.CreateCommand();
		command.CommandText = request;
		foreach (var parameter in parameters)
		{
			command.Parameters.AddWithValue(parameter.name, parameter.value);
		}

		return new SQLiteDBQuery(command);
	}

	public long GetLastInsertRowid()
	{
		IDBQuery query = PerformRequest("select last_insert_rowid()");
		query.Read();
		long rowid = query.GetLong(0);
		query.Close();
		return rowid;
	}
}
