/*
 * Static facade that passes daily reward lookups to a SQLite strategy created once, on first use.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public static class DailyRewardRequest
{
    static  IDailyRewardRequestStrategy strategy = new DailyRewardSQLiteRequestStrategy();

    public static List<ModelDailyReward> GetAllDailyReward()
    {
        return strategy.GetAllDailyReward();
    }
}
