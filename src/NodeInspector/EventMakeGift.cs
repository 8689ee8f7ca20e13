/*
 * Dialogue node that hands a reward and a message to a named character, then at once starts its
 * successors. After the delay, the coroutine gets an IInvokableFromAction component from the
 * object. Only if that component is a CommonFishAI does it call Invokeable twice with no callback,
 * first with m_Gift and then with m_Message. Because no callback is passed, the node does not wait
 * on the character and finishes straight away.
 */
using UnityEngine;
using System.Collections;
using AI;

namespace NodeInspector
{
	namespace DialogueNodes
	{
		public class EventMakeGift : DialogueNode {
					
					[TextArea(3,5)]
					public string Description;
					
					public string ObjectName;
					public string m_Message;
					public ModelRewardM3 m_Gift;
					private GameObject m_ObjectToInvoke;
					
					public EventMakeGift() : base() {
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						if (!CheckStartEvent()) return;
						if (string.IsNullOrEmpty(ObjectName)) return;
						m_ObjectToInvoke = ObjectsManager.GetGameObjectFormLocation(ObjectName);
						monoBehaviour.StartCoroutine(DoEvent());
                    }

					/// <summary>
					/// There is no NeedPausedEvent wait here, so a pause does not hold this node
					/// back.
					/// </summary>
					IEnumerator DoEvent()
                    {
                        if (m_Delay > 0f) {
							yield return new WaitForSeconds(m_Delay);
						}

						var invokable = m_ObjectToInvoke.GetComponent<IInvokableFromAction>();
						// Any other kind of invokable, or none, gets nothing, but FinishEvent
						// still runs below.
						if (invokable != null && invokable is CommonFishAI)
                        {
							invokable.Invokeable(m_Gift, null);
							invokable.Invokeable(m_Message, null);
						}

						FinishEvent();

						yield return null;
					}

					void DoCallback() {
						FinishEvent();
					}

					/// <summary>
					/// Called directly from the coroutine. Returns false in every case.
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
