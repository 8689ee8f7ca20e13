using System.Collections.Generic;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// Background task of one trigger (a third win, a return to the game): when played it runs one of
	/// its stories at random, each once before any repeats, unless a task is already running.
	/// </summary>
	public class BackgroundTask : BackgroundTaskNode
	{
		public BackgroundActionsManager.BackgroundActionsType actionsType;
		public List<DialogueSequence> Actions;

		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}

		public override void ShowTask(bool isSkipped = false)
		{
			if (TaskManager.Instance.GetActiveTaskNodeBase != null || Actions.Count == 0)
				return;
			List<int> allowed = new List<int>();
			for (int i = 0; i < Actions.Count; i++)
				allowed.Add(i);
			int index = BackgroundActionsManager.GetActionNumberForExecution(actionsType, allowed);
			TaskManager.Instance.GetActiveTaskNodeBase = this;
			ActionManager.Instance.LoadAction(Actions[index]);
			ActionManager.Instance.StartAction();
		}
	}
}
