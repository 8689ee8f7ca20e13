using UnityEngine;

namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// Task that clears an object off the location; its story deletes it.
	/// </summary>
	public class TaskDeleteObjectFromLocation : TaskNode
	{
		public DialogueSequence ActionDelete;

		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}

		public override void ShowTask(bool isSkipped = false)
		{
			TaskManager.Instance.ShowInTaskWindow(this);
		}
	}
}
