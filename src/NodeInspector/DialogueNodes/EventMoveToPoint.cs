 /*
  * Moves a named scene object to a fixed point with DOTween, optionally rotating it first, and
  * then moves the dialogue chain on. StartEvent looks the object up and starts a coroutine that
  * waits out the delay and any pause before tweening. The last tween's completion callback calls
  * FinishEvent, which completes and starts each non-null child. SkipEvent snaps the object to its
  * end pose and skips the children instead.
  */
 using DG.Tweening;
using UnityEngine;
using System.Collections;

namespace NodeInspector.DialogueNodes {
	public class EventMoveToPoint : DialogueNode {
		public string ObjectName;
		private GameObject m_Object;

		public bool m_NeedRotate;
		public Vector3 m_Point;
		public Vector3 m_Rotation;
		public float m_Duration;
		
		[TextArea(3, 5)]
		public string Description;
		public EventMoveToPoint() : base() { }
		
		public override void Init() {
			base.Init();
		}
		
		public override void EventUpdate(GameObject actor, GameObject opponent) {
		}
		
		public override void StartEvent() {			
			if (!CheckStartEvent ()) {
				return;
			}
			// The object is looked up before the delay, so it must exist when the node starts, not
			// when the move begins.
			m_Object = ObjectsManager.GetGameObjectFormLocation(ObjectName);
			monoBehaviour.StartCoroutine(DoEvent());
		}

        IEnumerator DoEvent()
		{
			if (m_Delay > 0)
			{
				yield return new WaitForSeconds(m_Delay);
			}
			yield return new WaitWhile(() => NeedPausedEvent());

            if (m_Object != null)
			{	
				//проверка DOTween
				if(DOTween.IsTweening(m_Object.transform))
				{
					var tweens = DOTween.TweensByTarget(m_Object.transform);
					for(int i = 0; i < tweens.Count; i++)
					{
						// Only tweens with the id "path" are forced to their end, so a path walk
						// in progress finishes at once instead of competing with the move below
						// for the transform; other tweens keep running.
						if(tweens[i].id as string == "path")
						{
							tweens[i].Complete();
						}
					}
				}
				if (m_NeedRotate)
				{
					// Rotation and movement run in sequence, each lasting m_Duration, so a
					// duration of 1.5 makes the event take 3 seconds before the chain continues.
					m_Object.transform.DORotate(m_Rotation, m_Duration)
					.OnComplete(() => { 
						m_Object.transform.DOMove (m_Point, m_Duration)
						.OnComplete(() => { FinishEvent(); }); });
				}
				else
				{
					m_Object.transform.DOMove(m_Point, m_Duration)
						.OnComplete(() => { FinishEvent(); });
				}
            }
            else
            {
                // A missing object does not stall the dialogue; the chain moves on at once.
                FinishEvent();
            }
               
			yield return null;
		}
		
		public override bool FinishEvent() {
			foreach (DialogueNode act in NextEvent)
			{
				if (act != null)
				{
					act.Complate(this);
                    act.StartEvent();
				}
			}
            return false;
		}

		public override void SkipEvent() {
			base.SkipEvent();
			if (!CheckStartEvent ()) {
				return;
			}
			m_Object = ObjectsManager.GetGameObjectFormLocation(ObjectName);

			if (m_Object != null)
			{
				//проверка DOTween
				if(DOTween.IsTweening(m_Object.transform))
				{
					var tweens = DOTween.TweensByTarget(m_Object.transform);
					for(int i = 0; i < tweens.Count; i++)
					{
						if(tweens[i].id as string == "path")
						{
							tweens[i].Complete();
						}
					}
				}
				// Skipping sets the final pose directly, with the Euler angles in m_Rotation
				// converted to a quaternion and no tween.
				m_Object.transform.position = m_Point;
				if (m_NeedRotate)
				{
					m_Object.transform.rotation = Quaternion.Euler(m_Rotation);
				}
			}
               
			foreach (DialogueNode act in NextEvent)
			{
				if (act != null)
				{
					act.Complate(this);
                    act.SkipEvent();
				}
			}
		}
		
	}
}
