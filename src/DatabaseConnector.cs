/*
 * Defines database access over SQLite. A connector opens and checks the connection and runs SQL
 * requests with named parameter tuples, returning a query that is read row by row with typed
 * column getters and then closed. The connector also reports the last inserted row id.
 */
using UnityEngine;
using Mono.Data.Sqlite;

public interface IDBConnector
{
    void Connect();

    bool AvailableForWork();
    void CheckState();

    void Disconnect();
    IDBQuery PerformRequest(string request, params (string name, object value)[] parameters);

    long GetLastInsertRowid();
}

public interface IDBQuery
{
    bool Read();

    //get value methods
    string GetString(int index);
    int GetInt32(int index);
    double GetDouble(int index);
    long GetLong(int index);
    decimal GetDecimal(int index);

    string GetValueString(int index);

    void Close();
    void CloseAndSync();
}

public interface IDBRequest<T>
{
    T Query { get; set; }
}
