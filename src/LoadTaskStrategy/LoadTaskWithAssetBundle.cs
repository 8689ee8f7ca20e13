/*
 * Loads task and background-task ScriptableObjects from asset bundle files whose paths come from
 * ObjectsManager.GetPathFile. The two kinds keep separate bundle references, so each can be
 * unloaded on its own.
 */
using UnityEngine;

namespace LoadTaskStrategy
{
	public class LoadTaskWithAssetBundle : ILoadTaskStrategy
	{
		AssetBundle _loadedTasks;
		AssetBundle _loadedBackgroundTasks;
		
		public ScriptableObject LoadTask(string nameTask)
		{
			Debug.Log("nameTask " + nameTask);
			// The bundle file is looked up by the lower-cased name, while the asset inside it is
			// loaded by the name as given.
			_loadedTasks = AssetBundle.LoadFromFile ( ObjectsManager.GetPathFile (nameTask.ToLower ()));
			ScriptableObject so = _loadedTasks.LoadAsset <ScriptableObject> (nameTask);
			Debug.Log("so task " + _loadedTasks.name);
			return so;
		}

		public ScriptableObject LoadBackgroundTask(string nameBackgroundTask)
		{
			Debug.Log("nameBackgroundTask " + nameBackgroundTask);
			_loadedBackgroundTasks = AssetBundle.LoadFromFile ( ObjectsManager.GetPathFile (nameBackgroundTask.ToLower ()));
			ScriptableObject so = _loadedBackgroundTasks.LoadAsset <ScriptableObject> (nameBackgroundTask);
			Debug.Log("so backgroundTask " + _loadedBackgroundTasks.name);
			return so;
		}

		public void UnloadTask()
		{
			if (_loadedTasks != null)
			{
				// Unload(true) also destroys assets loaded from the bundle, so a ScriptableObject
				// returned by LoadTask can't be used after this call.
				_loadedTasks.Unload(true);
			}
		}

		public void UnloadBackgroundTask()
		{
			if (_loadedBackgroundTasks != null)
			{
				_loadedBackgroundTasks.Unload(true);
			}
		}

	}
}
