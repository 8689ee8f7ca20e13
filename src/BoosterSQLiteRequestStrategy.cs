/*
 * Reads and writes the booster table in the user database. Rows are mapped to ModelBooster by
 * column position. The reset path reads every row and closes that query before it writes anything,
 * so no read is open while the updates run.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public class BoosterSQLiteRequestStrategy : IBoosterSQLiteRequestStrategy
{
    public List<ModelBooster> GetAllBooster()
    {
        IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format("select * from booster"));

        List<ModelBooster> list = new List<ModelBooster>();
        while (query.Read())
        {
            ModelBooster modelBooster = new ModelBooster();

            // Columns are read by position (0 id, 1 name, 2 count), so the table's column order
            // must match these indexes.
            modelBooster.id = query.GetInt32(0);
            modelBooster.name = query.GetString(1);
            modelBooster.count = (int) query.GetInt32(2);

            list.Add(modelBooster);
        }

        query.Close();
        return list;
    }

    public void UpdateBooster(ModelBooster modelBooster)
    {
        IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(string.Format(
            "UPDATE booster set  count = {0} where id = {1}", modelBooster.count, modelBooster.id));
        query.CloseAndSync();
    }

    public void ResetAllBosters()
    {
        List<ModelBooster> list = GetAllBooster();

        foreach (var VARIABLE in list)
        {
            VARIABLE.count = 0;

            // Goes back through the static BoosterRequest facade to reach its strategy, one UPDATE
            // per row: five boosters mean five separate writes.
            BoosterRequest.UpdateBooster(VARIABLE);
        }
    }
}
