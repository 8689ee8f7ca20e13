/*
 * Serializable list of collectable type and amount pairs; SpawnM3Reward turns each entry into one
 * collectable.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct SingleReward
{
    public eCollectables m_CollectableType;
    public int m_Amount;
    
    public SingleReward(eCollectables type, int amount)
    {
        m_CollectableType = type;
        m_Amount = amount;
    }
}

[System.Serializable]
public class ModelRewardM3
{
    public List<SingleReward> m_Reward;
}
