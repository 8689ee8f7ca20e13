/*
 * Moves a named scene object along one randomly chosen path entry, then starts the next nodes.
 * StartEvent finds the object, picks the index and starts DoEvent, which waits out the delay and
 * any pause. If the object already runs a tween with id "path", the launch waits for it to
 * complete. The path callback runs FinishEvent.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace NodeInspector.DialogueNodes {
	public class EventRandomPath: DialogueNode
	{

		public string ObjectName;
		private GameObject m_ObjectToMove;

		public FollowPathEventData[] EventData;
		Vector3 m_lastRotation;
		/// <summary>
		/// Set once in StartEvent and read by both DoEvent and WaitForPathFree.
		/// </summary>
		private int selectedIndex;

		[TextArea(3,5)]
		public string Description;
		public EventRandomPath() : base() {

		}
		
		public override void Init() {
			base.Init();

		}
		
		public override void EventUpdate(GameObject actor, GameObject opponent) {
		}
		
		public override void StartEvent() {			
			if (!CheckStartEvent ()) {
				return;
			}

			// Returns before the coroutine starts, so no path callback fires.
			if (string.IsNullOrEmpty(ObjectName) || EventData == null) {
				Debug.Log("Name not set or data is null"); 
				return;
			}
			
			m_ObjectToMove = ObjectsManager.GetGameObjectFormLocation(ObjectName);
			// The int Range excludes its upper bound, so every entry can come out.
			selectedIndex = Random.Range(0, EventData.Length);
			monoBehaviour.StartCoroutine(DoEvent());
		}
		
		IEnumerator DoEvent()
		{
			if (m_Delay > 0)
			{
				yield return new WaitForSeconds(m_Delay);
			}
			yield return new WaitWhile(() => NeedPausedEvent());
			
			// A null entry launches nothing, so DoCallback never fires.
			if (EventData[selectedIndex] == null)
			{
				Debug.LogError("Event data not set properly!");
			}
			else if (DOTween.IsTweening(m_ObjectToMove.transform))
			{
				//проверка DOTween
				var tweens = DOTween.TweensByTarget(m_ObjectToMove.transform);
				// Only a tween with the string id "path" delays the launch; other tweens don't.
				for(int i = 0; i < tweens.Count; i++)
				{
					if(tweens[i].id as string == "path")
					{
						monoBehaviour.StartCoroutine(WaitForPathFree(tweens[i] as Tweener));
						yield break;
					}
				}
				PathManager.LaunchByPath (m_ObjectToMove.transform, EventData [selectedIndex], DoCallback);
			}
			else
			{
				PathManager.LaunchByPath (m_ObjectToMove.transform, EventData [selectedIndex], DoCallback);
			}
			
			yield return null;
		}

		IEnumerator WaitForPathFree(Tweener tweener)
		{
			// Launches only after that tween finishes.
			yield return tweener.WaitForCompletion();
			
			PathManager.LaunchByPath (m_ObjectToMove.transform, EventData [selectedIndex], DoCallback);
		}
		
		private void DoCallback()
		{
			FinishEvent();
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

            // Returns false whether or not any next node started.
            return false;
		}

		public override void SkipEvent() {
			base.SkipEvent();
			// Runs after base.SkipEvent, so the base skip happens even if this check fails.
			if (!CheckStartEvent ()) {
				return;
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
