/*
 * Dialogue node that, after its delay and any pause, tells every fish-tagged object not excluded
 * by name to leave the location, then starts its next nodes. StartEvent does not call
 * CheckStartEvent. SkipEvent does call it and then only passes the skip on, without driving fishes
 * away.
 */
using System.Collections;
using System.Collections.Generic;
using AI;
using NodeInspector.DialogueNodes;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    public class EventDriveAwayFishes : DialogueNode
    {
        public float maxDelay;

        public string[] NonTargets;

        [TextArea(3, 5)]
        public string Description;

        public override void Init()
        {
            base.Init();
        }

        public override void EventUpdate(GameObject actor, GameObject opponent) { }

        public override void StartEvent()
        {
            monoBehaviour.StartCoroutine(DoEvent());
        }

        private IEnumerator DoEvent()
        {
            if (m_Delay > 0)
                yield return new WaitForSeconds(m_Delay);

            yield return new WaitWhile(() => NeedPausedEvent());

            DriveAwayFishes();

            FinishEvent();
        }

        /// <summary>
        /// Starts each non-null next node after marking it complete, and returns true.
        /// </summary>
        public override bool FinishEvent()
        {
            foreach (var node in NextEvent)
            {
                if (node != null)
                {
                    node.Complate(this);
                    node.StartEvent();
                }
            }
            return true;
        }

        /// <summary>
        /// Names listed in NonTargets are excluded, as is the object named TA_Ch_Trito. Only
        /// objects whose IInvokableFromAction component is a CommonFishAI receive
        /// GoAwayFromLocation. With NonTargets {"A"}, a fish named A is skipped and one named B is
        /// sent away.
        /// </summary>
        private void DriveAwayFishes()
        {
            var all = ObjectsManager.GetAllObjectWithTagFish();

            foreach (var fish in all)
            {
                bool skipItem = false;
                for (int i = 0; i < NonTargets.Length; i++)
                {
                    if (fish.name == NonTargets[i])
                    {
                        skipItem = true;
                    }
                }
                if (skipItem || fish.name == "TA_Ch_Trito")
                {
                    continue;
                }

                var invokableFromAction = fish.GetComponent<IInvokableFromAction>();
                if (invokableFromAction != null && invokableFromAction is CommonFishAI)
                    invokableFromAction.Invokeable(FishAIInvokeTypes.GoAwayFromLocation);
            }
        }

        public override void SkipEvent()
        {
            base.SkipEvent();

            if (!CheckStartEvent())
                return;

            foreach (var node in NextEvent)
            {
                if (node != null)
                {
                    node.Complate(this);
                    node.SkipEvent();
                }
            }
        }
    }
}
