/*
 * Loads fortune wheel sectors from the game database and attaches each sector's rewards. For every
 * sector row read, a second query fetches the reward rows whose id_sector_number equals that
 * sector's id. Five sectors therefore cost six queries, and each reward query runs while the
 * sector query is still open.
 */
using System;
using System.Collections.Generic;
using Model;

public class SQLiteRequestStrategyFortuneWheel : IRequestStrategyFortuneWheel
{
    public List<ModelInfoSectorFortuneWheel> GetAllInfoAboutFortuneWheel()
    {
        List<ModelInfoSectorFortuneWheel> data = new List<ModelInfoSectorFortuneWheel>();

        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from info_sector_fortune_wheel"));

        while (query.Read())
        {
            ModelInfoSectorFortuneWheel modelInfo = new ModelInfoSectorFortuneWheel();

            modelInfo.id = query.GetInt32(0);
            // Enum.Parse throws ArgumentException when the stored text is not an
            // eFortuneWheelSectorType member name, which ends the whole load.
            modelInfo.type_sector = (eFortuneWheelSectorType) Enum.Parse(typeof(eFortuneWheelSectorType), query.GetString(1));
            // The weight is read as a decimal and narrowed to float, so digits beyond float
            // precision are rounded away.
            modelInfo.weight = (float) query.GetDecimal(2);
            modelInfo.modelRewardsForFortuneWheelList = GetModelRewardForFortuneWheelSector(modelInfo.id);

            data.Add(modelInfo);
        }

        query.Close();
        return data;
    }

    private List<ModelRewardForFortuneWheel> GetModelRewardForFortuneWheelSector(int sectorID)
    {
        List<ModelRewardForFortuneWheel> data = new List<ModelRewardForFortuneWheel>();

        // A sector with no matching reward rows gets an empty list, not null.
        IDBQuery query =
            DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(string.Format("select * from info_reward_for_fortune_wheel Where   " +
                                                                                        "info_reward_for_fortune_wheel.id_sector_number = {0}", sectorID));

        while (query.Read())
        {
            ModelRewardForFortuneWheel modelReward = new ModelRewardForFortuneWheel();

            modelReward.id = query.GetInt32(0);
            modelReward.id_sector_number = query.GetInt32(1);
            modelReward.name_reward = (eCollectables) Enum.Parse(typeof(eCollectables), query.GetString(2));
            modelReward.count_reward = query.GetInt32(3);

            data.Add(modelReward);
        }

        query.Close();
        return data;
    }
}
