/*
 * Dialogue node that plays or stops a particle system found by name, then at once starts its
 * successors. It does not wait for the effect to end: after the delay and any pause, DoTheJob
 * changes the particle system and FinishEvent runs in the same step. A skip still applies the
 * change, so the particle system is played or stopped the same way whether the node runs or is
 * skipped.
 */
using UnityEngine;
using System.Collections;

namespace NodeInspector
{
	namespace DialogueNodes
	{
		public class EventLaunchParticleSystem : DialogueNode {
					
					[TextArea(3,5)]
					public string Description;
					
					public string ObjectName;

					public bool Disable;
					public bool DoNotResetOrigin;

					public EventLaunchParticleSystem() : base() {
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						if (!CheckStartEvent()) return;
						base.StartEvent();
						monoBehaviour.StartCoroutine(DoEvent());
					}

					IEnumerator DoEvent() {
						if (m_Delay > 0f) {
							yield return new WaitForSeconds(m_Delay);
						}
						
						yield return new WaitWhile(()=> NeedPausedEvent());
						
						DoTheJob();
						FinishEvent();

						yield return null;
                    }

					/// <summary>
					/// When Disable is set, the system is cleared and then stopped with
					/// StopEmittingAndClear; passing true includes child particle systems.
					/// Otherwise the object moves to its parent's origin, unless DoNotResetOrigin
					/// is set, and plays.
					/// </summary>
					void DoTheJob()
					{
						var PS = ObjectsManager.GetGameObjectFormLocation(ObjectName, true);
						if (PS != null)
						{
							if (Disable) {
								PS.GetComponent<ParticleSystem>().Clear (true);
								PS.GetComponent<ParticleSystem>().Stop (true, ParticleSystemStopBehavior.StopEmittingAndClear);
							} else {
								if (!DoNotResetOrigin)
									PS.transform.localPosition = Vector3.zero;
								PS.GetComponent<ParticleSystem>().Play();
							}
						} else {
							Debug.LogError("Can not find particle system " + ObjectName);
						}
					}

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

						// Runs before the CheckStartEvent test, so the particle change happens on
						// skip even when the successors are not skipped from here.
						DoTheJob();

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
