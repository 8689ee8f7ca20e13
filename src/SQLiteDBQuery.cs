using System;
using System.Globalization;
using Mono.Data.Sqlite;

/// <summary>
/// The rows of one SQLite command. Values convert to the asked type whatever the column holds, and
/// NULL reads as empty text or zero.
/// </summary>
public class SQLiteDBQuery : IDBQuery
{
	private readonly SqliteCommand m_Command;
	private readonly SqliteDataReader m_Reader;

	public SQLiteDBQuery(SqliteCommand command)
	{
		m_Command = command;
		m_Reader = command.ExecuteReader();
	}

	public bool Read()
	{
		return m_Reader.Read();
	}

	private object GetValue(int index)
	{
		object value = m_Reader.GetValue(index);
		return value is DBNull ? null : value;
	}

	public string GetString(int index)
	{
		return GetValueString(index);
	}

	public int GetInt32(int index)
	{
		return Convert.ToInt32(GetValue(index), CultureInfo.InvariantCulture);
	}

	public double GetDouble(int index)
	{
		return Convert.ToDouble(GetValue(index), CultureInfo.InvariantCulture);
	}

	public long GetLong(int index)
	{
		return Convert.ToInt64(GetValue(index), CultureInfo.InvariantCulture);
	}

	public decimal GetDecimal(int index)
	{
		return Convert.ToDecimal(GetValue(index), CultureInfo.InvariantCulture);
	}

	public string GetValueString(int index)
	{
		return Convert.ToString(GetValue(index), CultureInfo.InvariantCulture);
	}

	public void Close()
	{
		m_Reader.Dispose();
		m_Command.Dispose();
	}

	/// <summary>
	/// For writes: every statement is committed as it runs, so closing is all that is left.
	/// </summary>
	public void CloseAndSync()
	{
		Close();
	}
}
