/*
 * Pans or zooms a named camera object as one dialogue step. After the delay and any pause, it
 * either returns the camera to its start position or tweens the field of view and pans toward a
 * target, then starts the next nodes. A skip skips the next nodes without touching the camera.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace NodeInspector.DialogueNodes
{
	// Допускается сделать камерой обьекты анимации
	public class EventCamera : DialogueNode
	{
		private GameObject m_Camera;
		public string CameraName;
		public CameraEventData EventData;

		[TextArea(3, 5)]
		public string Description;

		public EventCamera ()
		{
		}
		public override void Init ()
		{
			base.Init ();
		}
		public override void EventUpdate (GameObject actor, GameObject opponent)
		{
		}
		public override void StartEvent ()
		{
			if (!CheckStartEvent ())
				return;

			if (string.IsNullOrEmpty (CameraName) || EventData == null)
				return;

			// The camera is looked up when the event starts, so the name must match an object in
			// the location by then.
			m_Camera = ObjectsManager.GetGameObjectFormLocation (CameraName);
			monoBehaviour.StartCoroutine(DoEvent());
		}

		IEnumerator DoEvent()
		{
			if(m_Delay > 0)
				yield return new WaitForSeconds(m_Delay);

			yield return new WaitWhile(() => NeedPausedEvent());

			Camera cameraA = m_Camera.GetComponent<Camera>();

			// Here FinishEvent is the callback of MoveCameraStartPosition, so the next nodes start
			// when that move ends and not after Duration.
			if (EventData.SetDefaultCamera)
			{
				MoveCamera.m_moveCamera.MoveCameraStartPosition(cameraA, EventData.Duration, FinishEvent);
			}
			else
			{
				// Running tweens on both the transform and the camera are killed, so the new
				// tweens start from the current values.
				cameraA.transform.DOKill();
				cameraA.DOKill();

				// Camera state stays marked as controlled while the FOV tween runs. OnKill
				// restores it, and by default DOTween kills a tween when it completes.
				if (cameraA.fieldOfView != EventData.FOV)
				{
					MoveCamera.SetCameraStateControl(ControlMark.EventCamera_DOFieldOfView, CameraStateMark.isControlled, false);

					cameraA.DOFieldOfView(EventData.FOV, EventData.Duration).OnKill( () =>
						MoveCamera.SetCameraStateControl(ControlMark.EventCamera_DOFieldOfView, CameraStateMark.isControlled, true)
					);
				}

				if (!string.IsNullOrEmpty(EventData.LookAtName))
				{
					Vector3 lookAtPosition = ObjectsManager.GetGameObjectFormLocation(EventData.LookAtName).transform.position;

					Vector3 offsetPosition = lookAtPosition + EventData.LookAtOffset;

					// Only the parts of the offset along the camera's right and up axes are kept,
					// so the camera slides within its view plane. Example: a camera facing world
					// +Z, with the target 3 right, 1 up and 10 ahead, moves by (3, 1, 0).
					Vector3 difference = offsetPosition - cameraA.transform.position;

					Vector3 horizontalDifference = Vector3.Project(difference, cameraA.transform.right); //right
					Vector3 verticalDifference = Vector3.Project(difference, cameraA.transform.up); //up

					Vector3 moveDifference = horizontalDifference + verticalDifference;

					MoveCamera.SetCameraStateControl(ControlMark.EventCamera_DOMove, CameraStateMark.isControlled, false);

					cameraA.transform.DOMove(cameraA.transform.position + moveDifference, EventData.Duration).OnKill(() =>
						   MoveCamera.SetCameraStateControl(ControlMark.EventCamera_DOMove, CameraStateMark.isControlled, true)
						);
				}


				// Waits the same Duration as the tweens, then starts the next nodes.
				yield return new WaitForSeconds(EventData.Duration);

				FinishEvent();
			}

			yield return null;
		}


		public override bool FinishEvent ()
		{
			foreach (DialogueNode node in NextEvent)
			{
				if (node != null)
				{
					node.Complate(this);
					node.StartEvent();
				}
			}

			return false;
		}

		public override void SkipEvent ()
		{
			// The next nodes are skipped only if CheckStartEvent passes after the base skip.
			base.SkipEvent ();

			if (!CheckStartEvent ())
				return;


			foreach (DialogueNode node in NextEvent)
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
