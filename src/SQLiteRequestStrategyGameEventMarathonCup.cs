/*
 * Returns the marathon cup rewards for one cup type and finishing place. Every reward row of that
 * type is read from the game database first. Then only rows whose place range contains the given
 * place are kept.
 */
using System;
using System.Collections.Generic;
using Model;

public class SQLiteRequestStrategyGameEventMarathonCup : IRequestStrategyGameEventMarathonCup
{
    public List<ModelRewardMarathonCup> GetRewardForMarathonCup(GameEventMarathonCup type, int place )
    {
        List<ModelRewardMarathonCup> data = new List<ModelRewardMarathonCup>();

        // The enum's member name is compared with the stored cup type text, so a name that differs
        // in spelling or case finds nothing.
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from info_marathon_cup_reward Where " +
                                                                                        "type_mathon_cup =  \"{0}\" ", type));

        while (query.Read())
        {
            ModelRewardMarathonCup modelReward = new ModelRewardMarathonCup();

            modelReward.id = query.GetInt32(0);
            modelReward.type_marathone_cup = (GameEventMarathonCup) Enum.Parse(typeof(GameEventMarathonCup), query.GetString(1));

            modelReward.min_place = query.GetInt32(2);
            modelReward.max_place = query.GetInt32(3);
            modelReward.name_reward = (eCollectables) Enum.Parse(typeof(eCollectables), query.GetString(4));
            modelReward.count_reward = query.GetInt32(5);

            data.Add(modelReward);
        }

        query.Close();

        List<ModelRewardMarathonCup> actualResultData = new List<ModelRewardMarathonCup>();

        for (int i = 0; i < data.Count; i++)
        {
            // Both bounds are inclusive: with min 4 and max 10, places 4 and 10 match and 11 does
            // not. Several rows can match one place and give several rewards, and no match gives
            // an empty list.
            if (place >= data[i].min_place && place <= data[i].max_place)
            {
                actualResultData.Add(data[i]);
            }
        }

        return actualResultData;
    }
}
