/*
 * Keeps timer records in the time_control table of the user database. Each record holds start and
 * finish text, a completion flag and a type string. Reads parse the flag with bool.Parse and
 * writes store the bool's ToString (True or False), so the two stay compatible. Callers can read
 * by type or read every row, insert, update by id, and delete by id, by type or all at once.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public class TimerControlSQLLiteRequest : ITimerControlStrategy
{
    /// <summary>
    /// Filters on exact type text. The facade passes enum member names here, so a type stored under
    /// any other spelling is not found.
    /// </summary>
    public List<ModelTimeControl> GetAllTimerByType(string type_timer)
    {
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
                "select * from time_control where type_timer = \"{0}\"", EscapeSql(type_timer)));

        List<ModelTimeControl> list = new List<ModelTimeControl>();
        while (query.Read())
        {
            ModelTimeControl lifeControl = new ModelTimeControl();

            // Columns are read by position: 0 id, 1 start, 2 finish, 3 completion flag, 4 type.
            lifeControl.Id = query.GetInt32(0);
            lifeControl.start_timer = query.GetString(1);
            lifeControl.finish_timer = query.GetString(2);
            // bool.Parse throws on any text other than True or False (in any case), so one such
            // row makes the whole read fail.
            lifeControl.complete = bool.Parse(query.GetString(3));
            lifeControl.type_time = query.GetString(4);

            list.Add(lifeControl);
        }

        query.Close();
        return list;
    }
    
    /// <summary>
    /// The Id is not written, so whatever Id the model holds is ignored on insert. Start, finish
    /// and type are stored as quoted text after quote escaping.
    /// </summary>
    public void InsertNewTimer(ModelTimeControl modelLifeControl)
    {
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
                "INSERT INTO time_control(start_timer, finish_timer, complate  , type_timer ) values(\"{0}\" , \"{1}\" , \"{2}\" , \"{3}\")",
                EscapeSql(modelLifeControl.start_timer), EscapeSql(modelLifeControl.finish_timer), modelLifeControl.complete,  EscapeSql(modelLifeControl.type_time)));

        query.CloseAndSync();
    }

    /// <summary>
    /// Rewrites every stored field of the row with this Id, including its type. An Id with no row
    /// changes nothing.
    /// </summary>
    public void UpdateTimer(ModelTimeControl modelLifeControl)
    {
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
                "Update time_control set start_timer = \"{0}\" , finish_timer = \"{1}\"  , complate = \"{2}\" , type_timer = \"{3}\"  where id = {4} ",
                EscapeSql(modelLifeControl.start_timer), EscapeSql(modelLifeControl.finish_timer), modelLifeControl.complete, EscapeSql(modelLifeControl.type_time), modelLifeControl.Id));
        
        query.CloseAndSync();
    }

    public void DeleteTimerWithId(int id)
    {
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format("delete from time_control where id = {0}", id));

        query.CloseAndSync();
    }

    /// <summary>
    /// Removes all timers of one type in a single statement and leaves the other types in place.
    /// </summary>
    public void DeleteAllTimerByType(string type_timer)
    {
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format("delete from time_control where type_timer = \"{0}\"", EscapeSql(type_timer)));
        
        query.CloseAndSync();
    }

    /// <summary>
    /// Empties the whole table, every type at once.
    /// </summary>
    public void ResetAllTimerControl()
    {
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format("Delete FROM time_control"));
        
        query.CloseAndSync();
    }

    /// <summary>
    /// Same column mapping as GetAllTimerByType, without the type filter.
    /// </summary>
    public List<ModelTimeControl> GetAllTimer()
    {
        
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format("select * from time_control"));

        List<ModelTimeControl> list = new List<ModelTimeControl>();
        while (query.Read())
        {
            ModelTimeControl lifeControl = new ModelTimeControl();

            lifeControl.Id = query.GetInt32(0);
            lifeControl.start_timer = query.GetString(1);
            lifeControl.finish_timer = query.GetString(2);
            lifeControl.complete = bool.Parse(query.GetString(3));
            lifeControl.type_time = query.GetString(4);

            list.Add(lifeControl);
        }

        query.Close();
        return list;
    }

    /// <summary>
    /// Doubles double quotes so the text stays inside its quoted literal. Null comes back as null
    /// and string.Format writes it as empty text.
    /// </summary>
    private static string EscapeSql(string value)
    {
        return value == null ? null : value.Replace("\"", "\"\"");
    }
}
