/*
 * Counts how many callers want one lazily created AudioSource playing. PlayIndexed starts it on
 * the first request, and StopIndexed stops it only when the count falls back to zero.
 */
using UnityEngine;

public class AudioSourceIndexed : MonoBehaviour
{
    AudioSource m_AudioSource;

    public AudioSource AudioSource
    {
        get
        {
            if (m_AudioSource == null)
            {
                m_AudioSource = gameObject.AddComponent<AudioSource>();
            }
            return m_AudioSource;
        }

        set { m_AudioSource = value; }
    }

    public int m_Index;

    void OnDestroy()
    {
        if (m_AudioSource != null)
        {
            Destroy(m_AudioSource);
        }
    }


    public bool PlayIndexed()
    {
        m_Index++;

        if (m_Index == 1)
        {
            AudioSource.Play();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Example: two plays give a count of 2 and one Play call. The first stop leaves 1 and returns
    /// false; the second stops the source, holds the count at 0 and returns true.
    /// </summary>
    public bool StopIndexed()
    {
        m_Index--;

        if (m_Index <= 0)
        {
            AudioSource.Stop();
            m_Index = 0;
            return true;
        }

        return false;
    }
}

public class AudioSourcesIndexedPool : BehaviourPool<AudioSourceIndexed>
{
}
