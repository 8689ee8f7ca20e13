/*
 * Chooses the chest entry whose prize type matches the requested type, scanning the list in order.
 */
using System.Collections.Generic;
using Model;

public class StrategyChestRewardAI : StrategyChestRewardBase, IStrategyChestReward
{
    public StrategyChestRewardAI(List<ModelInfoRewardInChest> rewardInChestList, eCollectables typeReward) : base(rewardInChestList, typeReward)
    {
    }

    /// <summary>
    /// The first match wins. With no match the last entry is returned, and an empty list throws on
    /// the index -1 access.
    /// </summary>
    protected override ModelInfoRewardInChest GetModelInfoReward()
    {
        for (int i = 0; i < m_RewardInChestList.Count; i++)
        {
            if(m_RewardInChestList[i].PrizeType == m_TypeReward)
                return m_RewardInChestList[i];
        }

        return m_RewardInChestList[m_RewardInChestList.Count - 1];
    }

}
