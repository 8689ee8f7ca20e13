/*
 * Every typed accessor goes through GetString or SetString, so each value is stored as text in one
 * key/value row. Writes replace the row for the key, and reads fall back to a default when the key
 * has no row.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// Settings and flags kept as text in the user DB table player_prefs; a missing key reads as "", 0
/// or false. Bools are stored as True/False, and "1" also reads as true.
/// </summary>
public class SQLitePlayerPrefsRequestStrategy : IPlayerPrefsRequestStrategy
{
	public bool ContainsKey(string key)
	{
		// count(*) always yields exactly one row, so one Read comes before the value is taken.
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("select count(*) from player_prefs where key = @key", ("@key", key));
		query.Read();
		bool result = query.GetInt32(0) > 0;
		query.Close();
		return result;
	}

	public bool GetBool(string key)
	{
		string value = GetString(key);
		// SetBool writes "True" or "False", and "1" is also accepted; an empty or unknown value
		// reads as false.
		return value == "1" || value.ToLowerInvariant() == "true";
	}

	public void SetBool(string key, bool value)
	{
		SetString(key, value.ToString());
	}

	public int GetInt(string key)
	{
		int result;
		// A missing key gives "", which fails to parse, and so does text such as "True", so both
		// read as 0; "42" reads as 42.
		return int.TryParse(GetString(key), out result) ? result : 0;
	}

	public string GetString(string key)
	{
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("select value from player_prefs where key = @key", ("@key", key));
		string result = query.Read() ? query.GetString(0) : string.Empty;
		query.Close();
		return result;
	}

	public void SetString(string key, string value)
	{
		// Insert or replace overwrites an existing row only through a unique constraint on key;
		// that is how each key keeps a single value.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("insert or replace into player_prefs (key, value) values (@key, @value)",
			("@key", key), ("@value", value)).CloseAndSync();
	}

	public void DeletePlayerPrefs(string key)
	{
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("delete from player_prefs where key = @key", ("@key", key)).CloseAndSync();
	}

	public void ResetAllPlayerPrefs()
	{
		// Removes every key, so each later read returns its default.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("delete from player_prefs").CloseAndSync();
	}

	public List<ModelPlayerPrefs> GetAllPlayerPrefs()
	{
		List<ModelPlayerPrefs> list = new List<ModelPlayerPrefs>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest("select key, value from player_prefs");
		while (query.Read())
		{
			list.Add(new ModelPlayerPrefs { key = query.GetString(0), value = query.GetString(1) });
		}

		query.Close();
		return list;
	}
}
