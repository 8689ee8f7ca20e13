/*
 * Scrolls several texture offsets of a renderer's material every frame. Each UVScrollElement
 * resolves which texture property it drives, either the enum value's name or a custom string. It
 * then saves that property's starting offset in Prepare. Each frame it adds speed times elapsed
 * time to a running total and returns the start offset plus the wrapped total. UVScroller prepares
 * every element in Start and applies the offsets in Update, so Prepare must run before
 * GetNextOffset.
 */
using System;
using UnityEngine;

namespace DORSALIO.Effects
{
    [Serializable]
    public struct UVScrollElement
    {
        [SerializeField]
        MapName m_mapName;
        [SerializeField]
        string m_customMapName;
        [SerializeField]
        Vector2 m_scrollSpeed;

        Vector2 m_startOffset;
        Vector2 m_currentOffset;
        string m_nameForUse;

        public void Prepare(Material material)
        {
            if (m_mapName == MapName.Custom)
            {
                m_nameForUse = m_customMapName;
            }
            else
            {
                m_nameForUse = m_mapName.ToString();
            }
            // Saving the material's own offset means scrolling starts from what was authored.
            m_startOffset = material.GetTextureOffset(m_nameForUse);
        }

        public Vector2 GetNextOffset(float time) 
        {
            // The running total itself is not wrapped; only the returned value is.
            m_currentOffset += m_scrollSpeed * time;
            return m_startOffset + KeepNormalized(m_currentOffset);
        }

        public string GetName()
        {
            return m_nameForUse;
        }

        Vector2 KeepNormalized(Vector2 vect)
        {
            vect.y = KeepNormalized(vect.y);
            vect.x = KeepNormalized(vect.x);
            return vect;
        }

        /// <summary>
        /// Subtracts the nearest integer, keeping values in [-0.5, 0.5]: 1.7 becomes -0.3 and -1.2
        /// becomes -0.2.
        /// </summary>
        float KeepNormalized(float val)
        {
            val-= Mathf.Round(val);
            return val;
        }
    }

    public class UVScroller : MonoBehaviour
    {
        [SerializeField]    UVScrollElement[]   m_scrolledMaps;

        Material m_material;

        // Use this for initialization
        void Start()
        {
            m_material = gameObject.GetComponent<Renderer>().material;
            for (int i = 0; i < m_scrolledMaps.Length; i++)
            {
                // Indexing the array mutates the stored struct in place, so the state that Prepare
                // sets is kept for Update.
                m_scrolledMaps[i].Prepare(m_material);
            }
        }

        // Update is called once per frame
        void Update()
        {
            for (int i = 0; i < m_scrolledMaps.Length; i++)
            {
                m_material.SetTextureOffset(m_scrolledMaps[i].GetName(), m_scrolledMaps[i].GetNextOffset(Time.deltaTime));
            }
        }

        Vector2 KeepNormalized(Vector2 vect)
        {
            vect.y = KeepNormalized(vect.y);
            vect.x = KeepNormalized(vect.x);
            return vect;
        }

        float KeepNormalized(float val)
        {
            val -= Mathf.Round(val);
            return val;
        }
    }
}
