/*
 * Asset holding one sound choice for node-inspector events: a kind value, one enum field each for
 * world, UI and M3 sounds, and a free-text name. The class never reads these fields to pick one.
 */
using System;
using UnityEngine;

namespace AudioSystem
{
    [Serializable]
    [CreateAssetMenu(fileName = "New PlaySound data", menuName = "NodeInspector/Events/PlaySound Data")]
    public class SoundForPlayNodeEditorWrap : ScriptableObject, INodeDrawable
    {
        public enum eSoundKind { World, UI, M3, Any }

        [SerializeField]
        public eSoundKind m_SoundKind;
        [SerializeField]
        public eSoundsWorld m_WorldSounds;
        [SerializeField]
        public eSoundsUI m_UISounds;
        [SerializeField]
        public eSoundsM3 m_M3Sounds;

        [SerializeField]
        public string m_AnySound;

        public void Draw()
        {

        }
    }
}
