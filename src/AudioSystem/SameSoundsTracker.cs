/*
 * Lets each clip name through once per frame: IsNotPlayed records a name and returns true the
 * first time, then false, until LateUpdate empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AudioSystem
{
    public class SameSoundsTracker : MonoBehaviour
    {
        List<string> m_AlreadyPlayedSounds = new List<string>();

        public bool IsNotPlayed(string clipName)
        {
            if (m_AlreadyPlayedSounds.Contains(clipName))
            {
                return false;
            }
            else
            {
                m_AlreadyPlayedSounds.Add(clipName);
                return true;
            }
        }

        void LateUpdate()
        {
            m_AlreadyPlayedSounds.Clear();
        }
    }
}
