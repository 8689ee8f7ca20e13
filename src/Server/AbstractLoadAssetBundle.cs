using System;
using UnityEngine;

namespace Server
{
	/// <summary>
	/// A state of the content loader. It runs its coroutines on the MonoBehaviour it is given, reports
	/// progress through the progress callback and hands over to another state through the state callback.
	/// </summary>
	public abstract class AbstractLoadAssetBundle
	{
		protected MonoBehaviour supportMonoBehaviour;
		protected Action<AbstractLoadAssetBundle> setNewStateLoadAssetBundle;
		protected Action<eStateLoad, int, int, int> updateLoadProgress;

		public virtual void Initialization(MonoBehaviour SupportMonoBehaviour, Action<AbstractLoadAssetBundle> SetNewStateLoadAssetBundle, Action<eStateLoad, int, int, int> UpdateLoadProgressAction)
		{
			supportMonoBehaviour = SupportMonoBehaviour;
			setNewStateLoadAssetBundle = SetNewStateLoadAssetBundle;
			updateLoadProgress = UpdateLoadProgressAction;
		}

		public abstract void Load();

		public abstract void StopLoad();

		/// <summary>
		/// Called every frame by the owner while this state is current.
		/// </summary>
		public virtual void Update()
		{
		}
	}
}
