/*
 * Chooses a chest entry at random, with each entry's chance proportional to its Weight.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public class StrategyChestRewardRandom : StrategyChestRewardBase, IStrategyChestReward
{
    public StrategyChestRewardRandom(List<ModelInfoRewardInChest> rewardInChestList, eCollectables typeReward) : base(rewardInChestList, typeReward)
    {
    }

    protected override ModelInfoRewardInChest GetModelInfoReward()
    {
        float weightSum = 0;

        for (int i = 0; i < m_RewardInChestList.Count; i++)
        {
            weightSum += m_RewardInChestList[i].Weight;
        }

        float valueRandom = Random.Range(0, weightSum);

        // Walks the list, subtracting weights until the remaining value fits an entry. Example:
        // with weights 1 and 3, a draw of 2.5 skips the first (2.5>1), leaving 1.5, which lands in
        // the second. The last entry is the fallback if float rounding leaves the value just above
        // every weight.
        for (int i = 0; i < m_RewardInChestList.Count; i++)
        {
            if (valueRandom <= m_RewardInChestList[i].Weight)
            {
                return m_RewardInChestList[i];
            }

            valueRandom -= m_RewardInChestList[i].Weight;
        }

        return m_RewardInChestList[m_RewardInChestList.Count - 1];
    }
}
