/*
 * Passes straight through in the dialogue chain. Once CheckStartEvent allows it, StartEvent
 * finishes at once, marking each non-null child complete with this node and starting it, with no
 * coroutine or delay. SkipEvent marks and skips the children without consulting CheckStartEvent,
 * so a skip always passes through this node.
 */
using Common;
using Common.TimeUtils;
using DG.Tweening;
using DialogueNodes;
using DG.Tweening.Core;
using Model;
using UnityEngine;

namespace NodeInspector.DialogueNodes {
	public class EventPostImage : DialogueNode
	{
		public string[] NecessaryTasks;
		
		[TextArea(3,5)]
		public string Description;

		public EnumGlobalUI.ListPostImage _listPostImage;
		
		public TypeOfEventExecution typeOfEventExecution = TypeOfEventExecution.single;
		
		public int CountReward = 10;
		
		public EventPostImage() : base() { }
		
		public override void Init()
		{
			base.Init();
		}
		
		public override void EventUpdate(GameObject actor, GameObject opponent)
			{
			}
		
			public override void StartEvent()
			{
				if (!CheckStartEvent())
				{
					return;
				}
				
			if ((typeOfEventExecution == TypeOfEventExecution.always) ||
			    (typeOfEventExecution == TypeOfEventExecution.single && EventAllComplate.IsItAllowedToRunThisEvent(GetType())))
			{
			}

			// FinishEvent runs whatever the execution type check gives, so the chain always
			// continues past this node.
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

			// FinishEvent always returns false, like most nodes here.
			return false;
		}

		bool CheckNecessaryTasks()
		{
			if (ServerController.GetStorePlatform == StorePlatform.CAFE_BAZAAR)
			{
				return false;
			}
			
			bool isCheck = true;
			for (int i = 0; i < NecessaryTasks.Length; i++)
			{
				if (!TaskRequest.IsTaskCompleted(NecessaryTasks[i]))
				{
					isCheck = false;
				}
			}
			return isCheck;
		}

		public override void SkipEvent()
		{
		if ((typeOfEventExecution == TypeOfEventExecution.always) ||
		    (typeOfEventExecution == TypeOfEventExecution.single && EventAllComplate.IsItAllowedToRunThisEvent(GetType())))
		{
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
