/*
 * Removes a named object from the location and from ObjectsManager's common list, then continues
 * the dialogue chain. When deleteFromDB is set, disabling the object's location model is deferred
 * until the whole event chain finishes. StartEvent does this after the delay and then starts the
 * children. SkipEvent does it at once and then skips the children.
 */
using UnityEngine;
using System.Collections;
using Common;
using Services;

namespace NodeInspector.DialogueNodes {
	public class EventObjectDelete: DialogueNode
	{
		public string NameObject;

		[SerializeField]
		private bool deleteFromDB = false;

		private GameObject m_ObjectToDelete;
		[TextArea(3,5)]
		public string Description;
		
		public EventObjectDelete() : base() { }
		
		public override void Init()
		{
			base.Init();
		}
		
		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}
		
		public override void StartEvent()
		{
			if (!CheckStartEvent ()) {
				return;
			}

			// An empty name or an unknown object logs an error and returns without calling
			// FinishEvent, so the chain stops at this node.
			if (string.IsNullOrEmpty(NameObject)) 
			{
				Debug.LogError("Name not set!");
				return;
			}

			m_ObjectToDelete = ObjectsManager.GetGameObjectFormLocation(NameObject);

			if (m_ObjectToDelete == null) 
			{
				Debug.LogError("No such object!");
				return;
			}

			monoBehaviour.StartCoroutine(DoEvent());
		}
		
		IEnumerator DoEvent()
		{
			if (m_Delay > 0)
			{
				yield return new WaitForSeconds(m_Delay);
			}

			ObjectsManager.RemoveGameObjectFromCommonList(NameObject);
			// GameObject.Destroy only takes effect at the end of the frame, so GetComponent below
			// still finds the component on the destroyed object.
			GameObject.Destroy(m_ObjectToDelete);
			if (deleteFromDB)
			{
				ViewCommonObject model = m_ObjectToDelete.GetComponent<ViewCommonObject>();
				if (model != null)
				{
					// The handler is added on every run, so the model is disabled only after the
					// whole event chain finishes.
					EventAllComplate.onFinishEventChain += 
						() => LocationObjectStrategy.DisableObjFromLocation(model.ModelLocationObject);
				}
			}

			FinishEvent();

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
			
			// The deletion here runs before CheckStartEvent, so it happens even when the children
			// are not skipped.
			m_ObjectToDelete = ObjectsManager.GetGameObjectFormLocation(NameObject);
			
			if (m_ObjectToDelete != null) 
			{
				ObjectsManager.RemoveGameObjectFromCommonList(NameObject);
				GameObject.Destroy(m_ObjectToDelete);
				if (deleteFromDB)
				{
					ViewCommonObject model = m_ObjectToDelete.GetComponent<ViewCommonObject>();
					if (model != null)
					{
						EventAllComplate.onFinishEventChain += 
							() => LocationObjectStrategy.DisableObjFromLocation(model.ModelLocationObject);
					}
				}
			}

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
