using UnityEngine;

namespace LoadTaskStrategy
{
	/// <summary>
	/// A way of loading a task's and a background task's story graph, and of releasing them.
	/// </summary>
	public interface ILoadTaskStrategy
	{
		ScriptableObject LoadTask(string nameTask);
		ScriptableObject LoadBackgroundTask(string nameBackgroundTask);
		void UnloadTask();
		void UnloadBackgroundTask();
	}
}
