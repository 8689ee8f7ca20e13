/*
 * Reads one integer from info_common in the game database, looked up by key.
 */
using System;
using Model;

public class SQLiteRequestStrategyGameCommon : IRequestStrategyGameCommon
{
    public int GetCommonValueByKey(string key)
    {
        IDBQuery query =
        DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(
        string.Format("select * from info_common Where key =  \"{0}\" ", EscapeSql(key)));

        // Stays 0 when no row matches. If several rows match, the loop keeps column 2 of the last
        // row read.
        int result = 0;

        while (query.Read())
        {
            result = query.GetInt32(2);
        }

        query.Close();

        return result;
    }

    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("\"", "\"\"");
    }
}
