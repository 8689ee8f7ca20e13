/*
 * Dialogue node that turns a character toward a target and then keeps facing it, as it moves, for
 * a fixed time before starting its successors. After the delay and any pause, a DOTween LookAt of
 * TurnDuration seconds aims at where the target is at that moment. Its completion starts
 * TrackTarget, which calls Transform.LookAt every frame for TrackDuration seconds so the character
 * follows the target. TrackTarget then calls FinishEvent.
 */
using crass;
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace NodeInspector
{
	namespace DialogueNodes
	{
		
		
		public class EventLookAtContinuously : DialogueNode {
					
					[TextArea(3,5)]
					public string Description;

					public string CharacterName;
					public string LookAtObjectName;
					public Vector3 PointOffset = Vector3.zero;

					private GameObject m_CharacterObject;
					private GameObject m_TrakingObject;
					public float TurnDuration = 0.5f;
					public float TrackDuration = 1f;
					
					public EventLookAtContinuously() : base() {
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						Debug.Log("Look at CONTINUOUSLY called!");
						if (!CheckStartEvent()) return;
						
						if (string.IsNullOrEmpty(CharacterName)) return;
						m_CharacterObject = ObjectsManager.GetGameObjectFormLocation(CharacterName);
						m_TrakingObject = ObjectsManager.GetGameObjectFormLocation(LookAtObjectName);
						monoBehaviour.StartCoroutine(DoEvent());
						
					}

					IEnumerator DoEvent() {
						if (m_Delay > 0f)
							yield return new WaitForSeconds(m_Delay);
						
						yield return new WaitWhile(()=> NeedPausedEvent());

						// The tween aims at where the target is now. TrackTarget takes over
						// following it once the turn completes.
						m_CharacterObject.transform.DOLookAt(m_TrakingObject.transform.position + PointOffset, TurnDuration).OnComplete(StartTracking);
						
						yield return null;
					}

					void StartTracking()
					{
						monoBehaviour.StartCoroutine(TrackTarget());
					}
					IEnumerator TrackTarget() {
						// Counts down by frame time, so with TrackDuration 1 at 60 frames per
						// second the loop runs about 60 times. A value of zero or less skips
						// tracking and finishes at once.
						float time = TrackDuration;
						while (time > 0f) {
							time -= Time.deltaTime;

							m_CharacterObject.transform.LookAt(m_TrakingObject.transform.position + PointOffset);
							
							// One iteration per frame, so the facing is refreshed once for each
							// frame rendered.
							yield return new WaitForEndOfFrame();
						}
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
