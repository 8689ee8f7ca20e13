/*
 * While enabled, plays a randomly chosen sound from m_Sounds. It waits a random number of seconds
 * between m_MinInterval and m_MaxInterval before the first sound and between later ones.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

namespace AudioSystem
{
    public class EnvironmenrtSoundsManager : MonoBehaviour
    {
        [SerializeField]
        eSoundsLoc1[] m_Sounds;

        Coroutine m_Coroutine;

        [SerializeField]
        float m_MinInterval = 5;

        [SerializeField]
        float m_MaxInterval = 10;

        private void OnEnable()
        {
            if (m_Sounds != null && m_Sounds.Length > 0)
            {
                m_Coroutine = StartCoroutine(PlayNextEnvironmentSound());
            }
        }

        void OnDisable()
        {
            // Stopping here means re-enabling starts a fresh loop with a new initial wait.
            if (m_Coroutine != null)
                StopCoroutine(m_Coroutine);
        }

        IEnumerator PlayNextEnvironmentSound()
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(m_MinInterval, m_MaxInterval));

            while (true)
            {
                if (m_Sounds != null && m_Sounds.Length > 0)
                {
                    // The enum's name goes through the string overload of PlaySound, so it must
                    // match a clip name AudioData knows. The int Random.Range excludes its upper
                    // bound, which keeps the index valid.
                    AudioPlayer.PlaySound(m_Sounds[UnityEngine.Random.Range(0, m_Sounds.Length)].ToString());
                }

                yield return new WaitForSeconds(UnityEngine.Random.Range(m_MinInterval, m_MaxInterval));
            }
        }
    }
}
