/*
 * Empty common base of TaskNode and BackgroundTaskNode, adding nothing to ScriptableObjectNode.
 */
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    public abstract class TaskNodeBase : ScriptableObjectNode
    {
	}
}
