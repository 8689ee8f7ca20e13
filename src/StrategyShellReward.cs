/*
 * Three interchangeable ways to choose the reward of an opening shell, all built on the same base
 * fields. The AI strategy returns the first entry for the shell's opening type whose reward
 * matches the requested one. The preset strategy looks the reward up by current level and shell
 * id. The random strategy draws from the same entries by weight.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Model;

public class StrategyShellRewardAI : StrategyShellRewardBase, IStrategyShellReward
{
    public StrategyShellRewardAI(eTypeOpeningShell type, eCollectables typeReward, int shellId) : base(type, typeReward, shellId)
    { }

    public ModelInfoRewardInShell GetReward()
    {
        List<ModelInfoRewardInShell> list = RewardRequest.GetAllInfoByTypeOpeningShell(m_Type);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].name_reward == m_TypeReward)
            {
                return list[i];
            }
        }

        // With no match this falls back to the last entry; an empty list makes that index -1, and
        // the lookup throws.
        return list[list.Count - 1];
    }
}

public class StrategyShellRewardBase
{
    protected eTypeOpeningShell m_Type;
    protected eCollectables m_TypeReward;
    protected int m_IdShell;

    public StrategyShellRewardBase(eTypeOpeningShell type, eCollectables typeReward, int shellId)
    {
        m_Type = type;
        m_TypeReward = typeReward;
        m_IdShell = shellId;
    }
}

public class StrategyShellRewardPreset : StrategyShellRewardBase, IStrategyShellReward
{
    public StrategyShellRewardPreset(eTypeOpeningShell type, eCollectables typeReward, int shellId) : base(type, typeReward, shellId)
    { }

    public ModelInfoRewardInShell GetReward()
    {
        return RewardRequest.GetModelInfoRewardInShellForNumberLevel(LevelDescription.CURRENT_LEVEL_ID, m_IdShell);
    }
}

public class StrategyShellRewardRandom : StrategyShellRewardBase, IStrategyShellReward
{
    public StrategyShellRewardRandom(eTypeOpeningShell type, eCollectables typeReward, int shellId) : base(type, typeReward, shellId)
    { }

    public ModelInfoRewardInShell GetReward()
    {
        List<ModelInfoRewardInShell> list = RewardRequest.GetAllInfoByTypeOpeningShell(m_Type);
        float sumWeight = 0;
        for (int i = 0; i < list.Count; i++)
        {
            sumWeight += list[i].weight;
        }

        // Weighted pick: weights 2, 3 and 5 sum to 10. A roll of 4.2 passes the first entry (4.2 >
        // 2), drops to 2.2 and stops at the second (2.2 <= 3).
        float currentWeight = UnityEngine.Random.Range(0, sumWeight);

        for (int i = 0; i < list.Count; i++)
        {
            if (currentWeight <= list[i].weight)
            {
                return list[i];
            }
            currentWeight -= list[i].weight;
        }

        return list[list.Count - 1];
    }
}
