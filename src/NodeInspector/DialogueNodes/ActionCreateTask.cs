using UnityEngine;

namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// Task that plays its story by itself as soon as it shows, without being bought.
	/// </summary>
	public class ActionCreateTask : TaskNode
	{
		public DialogueSequence Action;
		public bool IsSkip;

		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}

		public override void ShowTask(bool isSkipped = false)
		{
			TaskManager.Instance.RunTask(this, Action);
		}
	}
}
