/*
 * Dialogue node that turns several characters at the same time, each toward its own target, and
 * moves the graph on once every turn has completed. Each LookAtObject pairs a character name with
 * a target name and an offset. The coroutine starts one DOTween LookAt per entry, and each
 * completion calls DoCallback. DoCallback counts finished turns in LookAtDone and calls
 * FinishEvent when the count reaches the number of entries.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using crass;
using System;
using System.Collections.Generic;

namespace NodeInspector
{
	namespace DialogueNodes
	{
		[Serializable]
		public class LookAtObject {
			
			public string Who;
			public string LookAt;
			public Vector3 Offset = Vector3.zero;

            /// <summary>
            /// Returns a new instance with the same three fields. Offset is a Vector3 struct, so it
            /// is copied by value.
            /// </summary>
            public LookAtObject Cpy()
            {
				return new LookAtObject { Who = this.Who, LookAt = this.LookAt, Offset = this.Offset };
            }
        }

		public class EventLookAtMultiple : DialogueNode {
					
					[TextArea(3,5)]
					public string Description;

					public LookAtObject[] Objects;

					private Vector3 PointOfInterest;
					private GameObject m_CharacterObject;
					public float Duration = 0.5f;

					private int LookAtDone;
					
					public EventLookAtMultiple() : base() {
						
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						// The counter is reset before the CheckStartEvent test, so each run counts
						// from zero.
						LookAtDone=0;
						if (!CheckStartEvent()) return;

						monoBehaviour.StartCoroutine(DoEvent());
						
					}

					IEnumerator DoEvent() {
						
						if (m_Delay > 0f)
							yield return new WaitForSeconds(m_Delay);
						
						yield return new WaitWhile(()=> NeedPausedEvent());

						for (int i = 0; i < Objects.Length; i++) {
							
							
							m_CharacterObject = ObjectsManager.GetGameObjectFormLocation(Objects[i].Who);
							PointOfInterest = ObjectsManager.GetGameObjectFormLocation(Objects[i].LookAt).transform.position;
							// The shared fields are overwritten for each entry, but each tween has
							// already taken its own target point, so later iterations do not
							// change earlier turns.
							m_CharacterObject.transform.DOLookAt(PointOfInterest + Objects[i].Offset, Duration).OnComplete(DoCallback);
						}

						yield return null;
					}

					void DoCallback() {
						LookAtDone++;
						// For example, with three entries the third completion starts the
						// successors.
						if (LookAtDone >= Objects.Length)
							FinishEvent();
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
