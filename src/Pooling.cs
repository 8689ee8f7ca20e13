/*
 * Pools components of one type on a single GameObject, keyed by string. Spawn reuses the last idle
 * component or adds a new one, Find looks up one in use by key, and Despawn disables it and makes
 * it idle. ClearPool destroys all of them, and it also runs when the pool is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AudioSourcesPool : BehaviourPool<AudioSource>
{
}


[System.Serializable]
public class BehaviourPool<T> : MonoBehaviour where T : Behaviour
{
    /// <summary>
    /// Parallel lists: the key at each index belongs to the component at the same index, so every
    /// add and remove touches both.
    /// </summary>
    List<T> m_UsedComponents = new List<T>();
    List<string> m_UsedComponentsKeys = new List<string>();


    [SerializeField]
    List<T> m_IdleComponents = new List<T>();

    public T Spawn(string id)
    {
        if (m_IdleComponents.Count > 0)
        {
            return UseComponent(id);
        }

        return CreateComponent(id);
    }

    public void Despawn(T poolComponent)
    {
        poolComponent.enabled = false;

        if (m_UsedComponents.Contains(poolComponent))
        {
            int index = m_UsedComponents.IndexOf(poolComponent);
            m_UsedComponents.RemoveAt(index);
            m_UsedComponentsKeys.RemoveAt(index);
        }

        m_IdleComponents.Add(poolComponent);
    }

    public T Find(string id)
    {
        // With duplicate keys, the first match is returned, which is the oldest one still in use.
        if (m_UsedComponentsKeys.Contains(id))
        {
            int index = m_UsedComponentsKeys.IndexOf(id);
            return m_UsedComponents[index];
        }

        return null;
    }

    T UseComponent(string id)
    {
        T poolComponent = m_IdleComponents[m_IdleComponents.Count - 1];
        m_IdleComponents.Remove(poolComponent);
        m_UsedComponents.Add(poolComponent);
        m_UsedComponentsKeys.Add(id);

        poolComponent.enabled = true;
        return poolComponent;
    }

    T CreateComponent(string id)
    {
        // AddComponent gives an enabled component, so unlike UseComponent nothing needs enabling
        // here.
        T poolComponent = gameObject.AddComponent<T>();
        m_UsedComponents.Add(poolComponent);
        m_UsedComponentsKeys.Add(id);
        return poolComponent;
    }

    public void ClearPool()
    {
        for (int i = 0; i < m_UsedComponents.Count; i++)
        {
            Destroy(m_UsedComponents[i]);
        }

        for (int i = 0; i < m_IdleComponents.Count; i++)
        {
            Destroy(m_IdleComponents[i]);
        }

        m_UsedComponents.Clear();
        m_UsedComponentsKeys.Clear();
        m_IdleComponents.Clear();
    }

    void OnDestroy()
    {
        ClearPool();
    }
}
