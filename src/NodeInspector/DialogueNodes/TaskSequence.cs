using System.Collections.Generic;
using UnityEngine;

namespace NodeInspector.DialogueNodes
{
	/// <summary>
	/// Asset holding the graph of a location's tasks; a task shows once the tasks linking into it are
	/// done.
	/// </summary>
	[CreateAssetMenu(menuName = "NodeInspector/Quest")]
	public class TaskSequence : ScriptableObject, BaseSequence
	{
		[TextArea(5, 5)]
		public string description;
		[Graph]
		public List<TaskNode> ItemsTask;

		public string Description { get => description; set => description = value; }
	}
}
