/*
 * Dialogue node that shows the episode-begin window and holds the chain until the window is
 * deactivated. The execution type decides whether it runs: always runs every time, and single runs
 * only while EventAllComplate allows this node type. Otherwise the node just starts its next
 * nodes. Running records the type as completed, while skipping queues the window for display after
 * the task chain instead of showing it.
 */
using System.Collections;
using DG.Tweening;

using NodeInspector.DialogueNodes;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
    public class EventEpisodeBegin : DialogueNode
    {

        [TextArea(3, 5)]
        public string Description;

        public TypeOfEventExecution typeOfEventExecution = TypeOfEventExecution.single;

        public override void Init()
        {
            base.Init();
        }

        public override void EventUpdate(GameObject actor, GameObject opponent) { }


        public override void StartEvent()
        {
            if (!CheckStartEvent())
                return;

            // Any execution type other than always and single also ends in the else branch.
            if ((typeOfEventExecution == TypeOfEventExecution.always) ||
                ((typeOfEventExecution == TypeOfEventExecution.single) &&
                    EventAllComplate.IsItAllowedToRunThisEvent(GetType()))
                )
            {
                monoBehaviour.StartCoroutine(DoEvent());
            }
            else
            {
                FinishEvent();
            }

        }

        private IEnumerator DoEvent()
        {
            if (m_Delay > 0)
                yield return new WaitForSeconds(m_Delay);

            yield return new WaitWhile(() => NeedPausedEvent());

            // The skip button is hidden while the window is up and shown again by the deactivation
            // handler.
            ViewUIButtons.Instance.GetViewButtonSkip.HideButtonSkip();

            ViewWindowEpisodeBegin _viewWindowEpisodeBegin = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowEpisodeBegin).GetViewWindow() as ViewWindowEpisodeBegin;
            _viewWindowEpisodeBegin.Init();
            // FinishEvent is called from this handler rather than after the coroutine, so next
            // nodes start only when the window is deactivated. Each run adds another handler to
            // the same controller.
            _viewWindowEpisodeBegin.ViewWindowController.OnDeactivateWindowEvent += () =>
                        {
                            ViewUIButtons.Instance.GetViewButtonSkip.ShowButtonSkip();
                            FinishEvent();
                        };

            UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowEpisodeBegin);

            EventAllComplate.AddCompletedStandardEventExecution(GetType());

            yield return null;
        }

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
            return false;
        }

        /// <summary>
        /// There is no CheckStartEvent or base.SkipEvent call here; next nodes are skipped whether
        /// or not the window was queued.
        /// </summary>
        public override void SkipEvent()
        {
            if ((typeOfEventExecution == TypeOfEventExecution.always) ||
                ((typeOfEventExecution == TypeOfEventExecution.single) &&
                    EventAllComplate.IsItAllowedToRunThisEvent(GetType()))
                )
            {
                var _viewWindowEpisodeBegin = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowEpisodeBegin).GetViewWindow() as ViewWindowEpisodeBegin;
                _viewWindowEpisodeBegin.Init();

                EventAllComplate.AddWindowForShowAfterTaskChain(LoadWindowManager.eWindowNameInLocation.WindowEpisodeBegin);
                EventAllComplate.AddCompletedStandardEventExecution(GetType());
            }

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
