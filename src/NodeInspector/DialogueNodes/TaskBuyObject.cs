using System.Collections.Generic;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// Task that buys an object: its story lets the player choose among imageObject in the create-fish
	/// window and creates the chosen one.
	/// </summary>
	public class TaskBuyObject : TaskNode
	{
		public DialogueSequence ActionCreate;
		public List<Sprite> imageObject;

		public override void EventUpdate(GameObject actor, GameObject opponent)
		{
		}

		public override void ShowTask(bool isSkipped = false)
		{
			TaskManager.Instance.ShowInTaskWindow(this);
		}
	}
}
