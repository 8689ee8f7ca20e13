/*
 * Asset holding a graph of background task nodes. The Graph attribute on ItemsTask names
 * StartItemTaskNode as the field holding the entry node. Description reads and writes the
 * serialized description text.
 */
using NodeInspector;
using System.Collections.Generic;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    [CreateAssetMenu(menuName = "NodeInspector/Task")]
    public class BackgroundTaskSequence : ScriptableObject,BaseSequence
    {
        [TextArea(5, 5)]
        public string description;
        [Graph("StartItemTaskNode")]
        public List<BackgroundTaskNode> ItemsTask;
        public BackgroundTaskNode StartItemTaskNode;

        public string Description { get => description; set => description = value; }
    }
}
