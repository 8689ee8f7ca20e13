/*
 * Abstract base for background task nodes linked in a one-way graph, where each node lists its
 * successors in NextTask. Calling Init on a node records that node as a predecessor in each
 * successor's runtime-only list. Subclasses must supply EventUpdate. Unless overridden, ShowTask
 * only writes a log line and DisableTask returns false.
 */
using System;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    [OneWay]
    public abstract class BackgroundTaskNode : TaskNodeBase
    {
        public Action<bool> onFinishTask;
        [TextArea(3, 8)]
        public string NameBackgroundTask;
        [TextArea(3, 8)]
        public string BackgroundTaskDescription;
        [TextArea(3, 8)]
        public string PopupDescription;

        [NextNode]
        public BackgroundTaskNode[] NextTask = new BackgroundTaskNode[0];

        private BackgroundTaskNode[] enterEvents;

        /// <summary>
        /// Predecessor list, not serialized, so it starts empty on each load and fills only as
        /// predecessor nodes run Init.
        /// </summary>
        [System.NonSerialized]
        private System.Collections.Generic.List<BackgroundTaskNode> enterEvent =
            new System.Collections.Generic.List<BackgroundTaskNode>();

        [HideInInspector]
        public MonoBehaviour monoBehaviour;
        public abstract void EventUpdate(GameObject actor, GameObject opponent);
        /// <summary>
        /// Null entries in NextTask are skipped, so unassigned successor slots are harmless.
        /// </summary>
        public virtual void Init()
        {
            monoBehaviour = null;
            foreach (var item in NextTask)
            {
                if (item != null)
                {
                    item.RegisterEnterTask(this);
                }
            }
        }

        /// <summary>
        /// Duplicates are ignored, so running Init twice on the same predecessor still leaves a
        /// single entry.
        /// </summary>
        private void RegisterEnterTask(BackgroundTaskNode node)
        {
            if (!enterEvent.Contains(node))
            {
                enterEvent.Add(node);
            }
        }

        public virtual void ShowTask(bool isSkipped = false)
        {
            Debug.Log(" ----- ShowTask");
        }

        public virtual bool DisableTask()
        {
            return false;
        }
    }
}
