/*
 * Dialogue node that asks a named scene object to perform an action and moves the graph on when
 * that object signals completion. StartEvent finds the object through ObjectsManager. A coroutine
 * waits out the delay and any pause, then gets an IInvokableFromAction component from the object.
 * It calls Invokeable on that component with StringParameter and DoCallback. The successors start
 * only when that callback runs FinishEvent.
 */
using UnityEngine;
using System.Collections;

namespace NodeInspector
{
	namespace DialogueNodes
	{
		public class EventInvoke : DialogueNode {
					
					[TextArea(3,5)]
					public string Description;
					
					public string ObjectName;
					public string StringParameter;
					private GameObject m_ObjectToInvoke;
					
					public EventInvoke() : base() {
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						if (!CheckStartEvent()) return;
						// An empty ObjectName ends the node here, and no successors are started.
						if (string.IsNullOrEmpty(ObjectName)) return;
						m_ObjectToInvoke = ObjectsManager.GetGameObjectFormLocation(ObjectName);
						monoBehaviour.StartCoroutine(DoEvent());
                    }

					IEnumerator DoEvent() {
						if (m_Delay > 0f) {
							yield return new WaitForSeconds(m_Delay);
						}
						
						yield return new WaitWhile(()=> NeedPausedEvent());
						
						var invokable = m_ObjectToInvoke.GetComponent<IInvokableFromAction>();
						// When the object has no such component, nothing is invoked and DoCallback
						// is never handed out, so the graph does not move past this node.
						if (invokable != null) invokable.Invokeable(StringParameter, DoCallback);

                        yield return null;
                    }

					void DoCallback() {
                      FinishEvent();
                    }

					/// <summary>
					/// Reached only through the callback passed to Invokeable. Returns false in
					/// every case.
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
