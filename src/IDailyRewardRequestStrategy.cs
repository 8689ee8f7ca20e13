/*
 * Storage contract that returns the full list of daily reward models.
 */
using System.Collections.Generic;
using Model;

public interface IDailyRewardRequestStrategy
{
    List<ModelDailyReward> GetAllDailyReward();
}
