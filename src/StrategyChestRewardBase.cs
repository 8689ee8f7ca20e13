/*
 * Shared logic for chest reward strategies. A subclass chooses one ModelInfoRewardInChest, and
 * GetReward turns it into a RewardInChest with a random amount from that entry's range.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public abstract class StrategyChestRewardBase
{
    protected List<ModelInfoRewardInChest> m_RewardInChestList;
    protected eCollectables m_TypeReward;

    public StrategyChestRewardBase(List<ModelInfoRewardInChest> rewardInChestList, eCollectables typeReward)
    {
        m_RewardInChestList = rewardInChestList;
        m_TypeReward = typeReward;
    }

    public RewardInChest GetReward()
    {
        ModelInfoRewardInChest modelInfoReward = GetModelInfoReward();

        return new RewardInChest(modelInfoReward.PrizeType, CalculateAmount(modelInfoReward.range, modelInfoReward.PrizeType));
    }

    /// <summary>
    /// The integer Random.Range excludes its upper bound, hence the +1 that makes AmountMax
    /// reachable. Soft currency is then rounded to the nearest multiple of 5: 13 has remainder 3
    /// and becomes 15, 12 becomes 10, and 15 stays.
    /// </summary>
    protected int CalculateAmount(Range rangeAmount, eCollectables prizeType)
    {
        int count = Random.Range(rangeAmount.AmountMin, rangeAmount.AmountMax + 1);

        if (prizeType == eCollectables.soft)
        {
            float c = count % 5;

            if (c > 0f)
            {
                count = (int)(count - c);

                if (c > 2.5f)
                {
                    count += 5;
                }
            }
        }

        return count;
    }

    protected abstract ModelInfoRewardInChest GetModelInfoReward();
}
