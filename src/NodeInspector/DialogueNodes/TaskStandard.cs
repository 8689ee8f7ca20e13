using UnityEngine;

namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// Task that only plays its story.
	/// </summary>
	public class TaskStandard : TaskNode
	{
		public DialogueSequence Action;

		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}

		public override void ShowTask(bool isSkipped = false)
		{
			TaskManager.Instance.ShowInTaskWindow(this);
		}
	}
}
