/*
 * Dialogue node that turns a named character toward a named object. If the character object
 * carries a Camera, it slides that camera sideways and up or down so the target lines up with the
 * centre of its view. The target point is taken once in StartEvent. The coroutine runs a DOTween
 * rotation or move of Duration seconds, and its completion calls DoCallback, which starts the
 * successors. For a camera, control is taken from MoveCamera through SetCameraStateControl while
 * the move runs and given back when the tween is killed.
 */
using crass;
using DG.Tweening;
using System.Collections;
using UnityEngine;

namespace NodeInspector
{
	namespace DialogueNodes
	{
		
		
		public class EventLookAt : DialogueNode {
					
					[TextArea(3,5)]
					public string Description;

					public string CharacterName;
					public string LookAtObjectName;
					public Vector3 PointOffset = Vector3.zero;

					private Vector3 PointOfInterest;
					private GameObject m_CharacterObject;
					public float Duration = 0.5f;
					
					public EventLookAt() : base() {
					}
					
					public override void Init() {
						base.Init();
					}

					public override void EventUpdate(GameObject actor, GameObject opponent) {
					}

					public override void StartEvent() {
						if (!CheckStartEvent()) return;
						if (string.IsNullOrEmpty(CharacterName)) return;
						m_CharacterObject = ObjectsManager.GetGameObjectFormLocation(CharacterName);
						// The target position is read here, before the delay, so later movement of
						// the target is not followed.
						PointOfInterest = ObjectsManager.GetGameObjectFormLocation(LookAtObjectName).transform.position;
						monoBehaviour.StartCoroutine(DoEvent());
						
					}

					IEnumerator DoEvent() {
						
						// Waits even when m_Delay is zero or negative, in which case
						// WaitForSeconds resumes on a later frame.
						yield return new WaitForSeconds(m_Delay);
						
						yield return new WaitWhile(()=> NeedPausedEvent());

						if (m_CharacterObject.GetComponent<Camera>() == null)
						{
                            m_CharacterObject.transform.DOLookAt(PointOfInterest + PointOffset, Duration).OnComplete(DoCallback);
						}
						else
                        {	// In case we are looking with a camera: shift it within its view plane
                            MoveCamera.SetCameraStateControl(ControlMark.EventLookAt, CameraStateMark.isControlled, false);
							Vector3 p1 = PointOfInterest + PointOffset; //Look At Point
							Vector3 sub = p1 - m_CharacterObject.transform.position; // Vector connecting the cam pos to the lookAt point
							// Projecting onto the camera's right and up axes keeps only the part
							// of the offset across the view and drops the forward part. For
							// example, a point 2 right, 1 up and 10 ahead gives a shift of 2 right
							// and 1 up, and the camera keeps facing the same way.
							Vector3 alongRight = Vector3.Project(sub, m_CharacterObject.transform.right);
							Vector3 alongUp = Vector3.Project(sub, m_CharacterObject.transform.up);
							Vector3 shift = alongRight + alongUp;

                            // With DOTween's default auto-kill, OnKill also runs after completion,
                            // so control is given back whether the move finishes or is killed
                            // early.
                            m_CharacterObject.transform.DOMove(m_CharacterObject.transform.position + shift, Duration).OnComplete(
                                    () => DoCallback())
                                    .OnKill(() => MoveCamera.SetCameraStateControl(ControlMark.EventLookAt, CameraStateMark.isControlled, true));
                        }
					}

					void DoCallback() {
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
