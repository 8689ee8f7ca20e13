/*
 * Abstract base for story task nodes in a one-way graph, carrying display texts, an episode number
 * and currency lists for the inspector. As with dialogue nodes, Init registers each node as a
 * predecessor on its NextTask successors. CheckShowTask and CheckShowTaskWithout use those
 * predecessors' complate flags to decide whether a task may be shown, and Complate sets such a
 * flag. ModelTask is a runtime property with no serialized backing field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using World;
using UI;
using FenvoVan;
using Model;
using UnityEngine.Serialization;

namespace NodeInspector.DialogueNodes
{
    [OneWay]
    public abstract class TaskNode : TaskNodeBase
    {
        public Action<bool> onFinishTask;

        [CompalteTask]
        public bool complateTask;		
        public eNameImageForTask NameImageForTask;
        public bool startsNewEpisode;

        [TextArea(3, 5)]
        public string NameTask;
        [TextArea(3, 5)]
        public string TaskDescription;
        [TextArea(3, 5)]
        public string PopupDescription;
        [TextArea(3, 5)]
        public string NotificationKey;

        public int Episode = -1;


        [NextNode]
        public TaskNode[] NextTask = new TaskNode[0];

        private TaskNode[] enterEvents;

        /// <summary>
        /// Predecessor list that is not serialized; it is rebuilt only as predecessor nodes run
        /// Init.
        /// </summary>
        [System.NonSerialized]
        private System.Collections.Generic.List<TaskNode> enterEvent =
            new System.Collections.Generic.List<TaskNode>();
        [Currency]
        public List<WorldConstance.Currency> currency;
        [HideInInspector]
        public List<int> countCurrency;
        public ModelTask ModelTask { set; get; }
        [HideInInspector]
        public bool complate;
        [HideInInspector]
        public MonoBehaviour monoBehaviour;
        public abstract void EventUpdate(GameObject actor, GameObject opponent);
        public virtual void Init()
        {
            monoBehaviour = null;
            // Resetting complate here makes CheckShowTask return true again for this task if its
            // predecessors are done.
            complate = false;
            foreach (var item in NextTask)
            {
                if (item != null)
                {
                    item.RegisterEnterTask(this);
                }
            }
        }
        private void RegisterEnterTask(TaskNode node)
        {
            if (!enterEvent.Contains(node))
            {
                enterEvent.Add(node);
            }
        }

        /// <summary>
        /// Returns false once this task is complete. Otherwise it returns true only if every
        /// predecessor exists and is complete, and it also returns true when there are no
        /// predecessors.
        /// </summary>
        public bool CheckShowTask()
        {
            if (complate)
                return false;
            foreach (var item in enterEvent)
            {
                if (item == null)
                    return false;
                if (!item.complate)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Works like CheckShowTask but treats taskNode as already finished. Example: with
        /// predecessors A (complete) and B (not), CheckShowTaskWithout(B) returns true while
        /// CheckShowTask returns false, which lets a caller check before B is marked complete.
        /// </summary>
        public bool CheckShowTaskWithout(TaskNode taskNode)
        {
            if (complate)
                return false;
            foreach (var item in enterEvent)
            {
                if (item == null)
                    return false;

                if (item != taskNode && !item.complate)
                    return false;
            }

            return true;
        }
        /// <summary>
        /// node must be a registered predecessor, since IndexOf gives -1 for any other node and the
        /// indexer then throws; an empty list leaves everything unchanged.
        /// </summary>
        public void Complate(TaskNode node)
        {
            if (enterEvent.Count > 0)
            {
                var index = enterEvent.IndexOf(node);
                enterEvent[index].complate = true;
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
