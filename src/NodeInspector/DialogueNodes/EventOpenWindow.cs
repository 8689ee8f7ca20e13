/*
 * Opens a location window chosen by nameWindow and continues the chain once that window is
 * deactivated. DoEvent subscribes DoCallback to the window's deactivate event, prepares the
 * create-fish window from the active TaskBuyObject, and then pops the window. DoCallback removes
 * itself from the event and calls FinishEvent. For WindowLocationEnd the chain goes on at once and
 * nothing is popped. SkipEvent follows the same route with DoCallBackSkipEvent, which skips the
 * children. It returns early when a matching create-object event has already completed.
 */
using System.Collections;
using Common;
using UnityEngine;

namespace NodeInspector.DialogueNodes {
	public class EventOpenWindow : DialogueNode
	{
		public LoadWindowManager.eWindowNameInLocation nameWindow;
		
		private ViewTaskWindow m_windowViewBase;

		/// <summary>
		/// Holds the window whose deactivation resumes the chain. DoCallback and
		/// DoCallBackSkipEvent both rely on this field to unsubscribe.
		/// </summary>
		private ViewWindowControllerBase m_Window;
		
		[TextArea(4,5)]
		public string InfoMessage;
		
		[TextArea(3,5)]
		public string Description;
		public Sprite InfoImage;
		public bool enableButtonClose = true;
		
		public EventOpenWindow() : base() { }
		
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
			
			monoBehaviour.StartCoroutine(DoEvent());
		}	
		
		IEnumerator DoEvent()
		{
			// This waits even when m_Delay is zero, so popping the window is always put off to a
			// later frame.
			yield return new WaitForSeconds(m_Delay);
			yield return new WaitWhile(() => NeedPausedEvent());
			
			m_Window = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(nameWindow);
			// The handler is added before the switch so that every window except WindowLocationEnd
			// continues the chain when it closes. For PopupWindowNewTask this handler is the only
			// thing that ends the node.
			m_Window.OnDeactivateWindowEvent += DoCallback;
			
			switch (nameWindow)
			{
				case LoadWindowManager.eWindowNameInLocation.WindowCreateFish:
					ViewWindowCreateFish viewWindowCreateFish = 
						UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowCreateFish)
							.GetViewWindow() as ViewWindowCreateFish;
					
					if (TaskManager.Instance.GetActiveTaskNode is TaskBuyObject)
					{
						viewWindowCreateFish.InitInfoInWindow(TaskManager.Instance.GetActiveTaskNode as TaskBuyObject);
						// The FishSimple tag marks the window as opened by normal play. The skip
						// path uses SkipFishSimple instead.
						viewWindowCreateFish.FindEventCreateObjectByDescription = eCreateObjectByDescription.FishSimple.ToString();
					}
					else
					{
						Debug.LogError("no TaskBuyObject");
					}
					
					break;
				case LoadWindowManager.eWindowNameInLocation.PopupWindowNewTask:
					break;
				case LoadWindowManager.eWindowNameInLocation.WindowLocationEnd:
					// WindowLocationEnd is neither waited on nor shown here. The handler is taken
					// off again and the chain continues immediately.
					m_Window.OnDeactivateWindowEvent -= DoCallback;
					FinishEvent();
					break;
			}

			if (nameWindow != LoadWindowManager.eWindowNameInLocation.PopupWindowNewTask &&
			    nameWindow != LoadWindowManager.eWindowNameInLocation.WindowLocationEnd)
			{
				//Тут отображаем окно, т.к. окно задачи	
				//В Нотификации не надо, это делается по коллбеку,=)
				UnityPoolManager.Instance.Pop(nameWindow.ToString());
			}
		}

		private void DoCallback()
		{
			m_Window.OnDeactivateWindowEvent -= DoCallback;	
			FinishEvent();
		}

		public override bool FinishEvent()
		{
			foreach (DialogueNode act in NextEvent)
			{
				if (act != null)
				{
					act.Complate(this);
					act.StartEvent();
				}
			}

			// Unlike the other nodes here, this one returns true from FinishEvent.
			return true;
		}
		
		public override void SkipEvent()
		{
			base.SkipEvent();
			
			// Looks for the first EventCreateObject tagged FishSimple in the active action. If it
			// is already complete, the window is skipped entirely and the children are skipped. If
			// it is found but not complete, the loop stops and the window still opens. With no
			// match at all, the window also opens.
			foreach (DialogueNode des in ActionManager.Instance.GetActivateAction.Items)
			{
				if (des is EventCreateObject)
				{
					if ((des as EventCreateObject).Description == eCreateObjectByDescription.FishSimple.ToString())
					{
						if (des.complate)
						{
							DoCallBackSkipEvent();
							return;
						}

						break;
					}
				}
			}
			
			m_Window = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(nameWindow);
			m_Window.OnDeactivateWindowEvent += DoCallBackSkipEvent;
			
			switch (nameWindow)
			{
				case LoadWindowManager.eWindowNameInLocation.WindowCreateFish:
					ViewWindowCreateFish viewWindowCreateFish = 
					   UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowCreateFish)
						   .GetViewWindow() as ViewWindowCreateFish;
					
					if (TaskManager.Instance.GetActiveTaskNode is TaskBuyObject)
					{
						viewWindowCreateFish.InitInfoInWindow(TaskManager.Instance.GetActiveTaskNode as TaskBuyObject);
						viewWindowCreateFish.FindEventCreateObjectByDescription = eCreateObjectByDescription.SkipFishSimple.ToString();
					}
					else
					{
						Debug.LogError("no TaskBuyObject");
					}
					
					break;
				case LoadWindowManager.eWindowNameInLocation.PopupWindowNewTask:
					break;
				case LoadWindowManager.eWindowNameInLocation.WindowLocationEnd:
					m_Window.OnDeactivateWindowEvent -= DoCallBackSkipEvent;
					DoCallBackSkipEvent();
					break;
			}
			
			if (nameWindow != LoadWindowManager.eWindowNameInLocation.PopupWindowNewTask &&
			    nameWindow != LoadWindowManager.eWindowNameInLocation.WindowLocationEnd)
			{
				//Тут отображаем окно, т.к. окно задачи	
				//В Нотификации не надо, это делается по коллбеку,=)
				UnityPoolManager.Instance.Pop(nameWindow.ToString());
			}
		}

		/// <summary>
		/// Skip counterpart of DoCallback. It does not unsubscribe itself, so a later deactivation
		/// of the same window would skip the children again.
		/// </summary>
		private void DoCallBackSkipEvent()
		{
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
