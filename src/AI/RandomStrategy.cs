/*
 * Keeps a weighted list of fish AI strategies through Unity serialization. Before saving it copies
 * each entry into two parallel arrays, one for strategies and one for chances, and after loading
 * it builds a new list from those arrays.
 */
using System;
using NodeInspector.DialogueNodes;
using UnityEngine;

namespace AI
{
    [Serializable]
    public class RandomStrategy : ISerializationCallbackReceiver
    {
        public UnityChancedList<FishAIStrategyBase> m_Strategies;

        [HideInInspector]
        [SerializeField]
        private FishAIStrategyBase[] m_StrategiesSerialized;
        [HideInInspector]
        [SerializeField]
        private float[] m_ChancesSerialized;

        public void OnBeforeSerialize()
        {
            // When the list is null, the arrays keep whatever they held before.
            if (m_Strategies != null)
            {
                m_StrategiesSerialized = new FishAIStrategyBase[m_Strategies.Count];
                m_ChancesSerialized = new float[m_Strategies.Count];

                for (int i = 0; i < m_Strategies.Count; i++)
                {
                    m_StrategiesSerialized[i] = m_Strategies.Items[i].Item;
                    m_ChancesSerialized[i] = m_Strategies.Items[i].Chance;
                }
            }
        }

        public void OnAfterDeserialize()
        {
            // The rebuild is keyed on the chances array, and entry i pairs
            // m_StrategiesSerialized[i] with m_ChancesSerialized[i], so both arrays must be
            // written together.
            if (m_ChancesSerialized != null)
            {
                m_Strategies = new UnityChancedList<FishAIStrategyBase>();

                for (int i = 0; i < m_ChancesSerialized.Length; i++)
                {
                    m_Strategies.Add(m_StrategiesSerialized[i], m_ChancesSerialized[i]);
                }
            }
        }

        public void Draw(UnityEngine.Object target, string label)
        {
        }
    }
}
