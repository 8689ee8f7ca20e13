/*
 * Abstract base for dialogue event nodes linked in a one-way graph through NextEvent. Init clears
 * a node's state and registers the node as a predecessor on each successor. A successor may start
 * once CheckStartEvent finds every predecessor marked complate. SkipEvent ends a running event
 * early by killing tweens on tagged scene objects, stopping coroutines on the assigned
 * MonoBehaviour and hiding dialogue messages. Subclasses implement EventUpdate and may override
 * StartEvent and FinishEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using NodeInspector;

namespace NodeInspector.DialogueNodes
{
    [OneWay]
    public abstract class DialogueNode : ScriptableObjectNode
    {
        [SerializeField]
        protected float m_Delay = 0f;

        [NextNode]
        public DialogueNode[] NextEvent = new DialogueNode[0];

        private DialogueNode[] enterEvents;

        /// <summary>
        /// Predecessors of this node, not serialized; filled only when each predecessor runs Init,
        /// so predecessors must be initialised before CheckStartEvent is asked.
        /// </summary>
        [System.NonSerialized]
        private System.Collections.Generic.List<DialogueNode> enterEvent =
            new System.Collections.Generic.List<DialogueNode>();

        [HideInInspector]
        public bool complate;

        [HideInInspector]
        public MonoBehaviour monoBehaviour;
        public abstract void EventUpdate(GameObject actor, GameObject opponent);
        public System.Action onFinishEvent;
        public virtual void Init()
        {
            monoBehaviour = null;
            // Clearing complate here means a re-initialised graph must run every node again before
            // its successors can start.
            complate = false;
            foreach (var item in NextEvent)
            {
                if (item != null)
                {
                    item.RegisterEnterEvent(this);
                }
            }
        }

        private void RegisterEnterEvent(DialogueNode node)
        {
            if (!enterEvent.Contains(node))
            {
                enterEvent.Add(node);
            }
        }

        /// <summary>
        /// With no registered predecessors this returns true, so an entry node can start at once;
        /// one null or unfinished predecessor blocks the start.
        /// </summary>
        public bool CheckStartEvent()
        {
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
        /// Pauses only while the active task is a background task and some window is open; during
        /// any other task, or with no windows open, it returns false.
        /// </summary>
        public bool NeedPausedEvent()
        {
            if (TaskManager.Instance.GetActiveTaskNodeBase is BackgroundTaskNode)
            {
                return WindowViewBase.IsThereAnyOpenWindows;
            }

            return false;
        }

        /// <summary>
        /// The node passed in must be a registered predecessor; IndexOf returns -1 for any other
        /// node and the indexer then throws. With an empty list, nothing is marked.
        /// </summary>
        public void Complate(DialogueNode node)
        {
            if (enterEvent.Count > 0)
            {
                var index = enterEvent.IndexOf(node);
                enterEvent[index].complate = true;
            }
        }

        public virtual void StartEvent()
        {
        }

        public virtual bool FinishEvent()
        {
            return false;
        }

        static System.Action<Tween> rf;
        /// <summary>
        /// monoBehaviour must have been assigned after Init, which sets it to null, because its
        /// coroutines are stopped below.
        /// </summary>
        public virtual void SkipEvent()
        {
            List<GameObject> allMovinObjestInScene = new List<GameObject>();
            allMovinObjestInScene.AddRange(GameObject.FindGameObjectsWithTag(eTagsObjectsInScene.Fish.ToString()));
            allMovinObjestInScene.AddRange(GameObject.FindGameObjectsWithTag(eTagsObjectsInScene.Upgrade.ToString()));
            allMovinObjestInScene.AddRange(GameObject.FindGameObjectsWithTag(eTagsObjectsInScene.Thing.ToString()));

            foreach (var item in allMovinObjestInScene)
            {
                // Passing false collects paused tweens as well as playing ones; the null check
                // covers targets that have no tweens.
                List<Tween> tweens = DOTween.TweensByTarget(item.transform, false);
                if (tweens != null)
                {
                    tweens.ForEach((tween) => { tween.Kill(); });
                }
            }
            monoBehaviour.StopAllCoroutines();
            ViewDialogueCanvas.DeactivateAllMessageImmediately();
        }
    }
}
