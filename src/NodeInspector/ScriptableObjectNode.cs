/*
 * Base asset type for graph nodes, keeping each node's editor window rectangle.
 */
using UnityEngine;

namespace NodeInspector
{
    public class ScriptableObjectNode : ScriptableObject
    {
        [HideInInspector]
        public Rect editorWindowRect;
    }
}
