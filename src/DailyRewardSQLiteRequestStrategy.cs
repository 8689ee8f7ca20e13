/*
 * Loads every row of the daily bonus reward table from the game database into ModelDailyReward
 * objects. They keep the order in which the query returns them.
 */
using System;
using System.Collections.Generic;
using Model;

public class DailyRewardSQLiteRequestStrategy : IDailyRewardRequestStrategy
{
    public List<ModelDailyReward> GetAllDailyReward()
    {
        List<ModelDailyReward> result = new List<ModelDailyReward>();

        IDBQuery query =
 DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from info_reward_for_daily_bonus"));

        while (query.Read())
        {
            ModelDailyReward modelDailyReward = new ModelDailyReward();

            modelDailyReward.id = query.GetInt32(0);
            modelDailyReward.id_day = query.GetInt32(1);
            // Enum.Parse is case-sensitive here. It throws ArgumentException when the stored text
            // is not an eDailyReward member name, which stops the whole load.
            modelDailyReward.name_reward = (eDailyReward)Enum.Parse(typeof(eDailyReward), query.GetString(2));
            modelDailyReward.count_reward = query.GetInt32(3);

            result.Add(modelDailyReward);
        }

        query.Close();

        return result;
    }
}
