/*
 * Dialogue graph node that passes control straight on to the nodes after it, once its optional
 * delay and any pause are over. StartEvent runs a coroutine on the host MonoBehaviour. The
 * coroutine waits m_Delay seconds when that is positive, then waits while NeedPausedEvent returns
 * true, then calls FinishEvent. FinishEvent notifies and starts every non-null entry of NextEvent.
 * SkipEvent instead passes a skip down the same links.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace NodeInspector
{
	namespace DialogueNodes
	{
		public class EventFinish : DialogueNode {
					
					[TextArea(3,5)]
					public string Description;

					public EventFinish() : base() {
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						monoBehaviour.StartCoroutine(DoEvent());
					}

					IEnumerator DoEvent() {
						if (m_Delay > 0f) yield return new WaitForSeconds(m_Delay);
						
						yield return new WaitWhile(()=> NeedPausedEvent());

                        DoCallback();

                        yield return null;
                    }

					void DoCallback() {
                      FinishEvent();
                    }

					/// <summary>
					/// Returns false in every case. Each successor first gets Complate(this) and
					/// only then StartEvent, so it is told which node finished before it runs.
					/// </summary>
					public override bool FinishEvent() {
						foreach (DialogueNode cEvent in NextEvent) {
							if (cEvent != null) {
								cEvent.Complate(this);
								cEvent.StartEvent();
							}
						}
						
						return false;
					}

					public override void SkipEvent()
                    {
                        base.SkipEvent();
                        // The skip stops here when CheckStartEvent fails, so successors are
                        // skipped only through a node that passes that check.
                        if (!CheckStartEvent())
                            return;
                        foreach (DialogueNode cEvent in NextEvent)
                        {
                            if (cEvent != null)
                            {
                                cEvent.Complate(this);
                                cEvent.SkipEvent();
                            }
                        }
					}
				}
	}
}
