/*
 * Load state built with the internet state reported by CheckPingWhileLoadingAssetBundle; Load
 * starts a coroutine that yields one frame and ends, and StopLoad stops all coroutines on
 * supportMonoBehaviour.
 */
using Server;
using System.Collections;
using UnityEngine;

namespace Server
{
    public class LoadAssetBundleWithoutInternet : AbstractLoadAssetBundle
    {

        /// <summary>
        /// Connection state passed in at construction.
        /// </summary>
        CheckPingWhileLoadingAssetBundle.eStateInternet _stateConnectionInternet;

        public LoadAssetBundleWithoutInternet(CheckPingWhileLoadingAssetBundle.eStateInternet stateConnectionInternet)
        {
            _stateConnectionInternet = stateConnectionInternet;
        }

        public override void StopLoad()
        {
            supportMonoBehaviour.StopAllCoroutines();
        }

        IEnumerator ILoad()
        {
            yield return null;
        }

        public override void Load()
        {
            supportMonoBehaviour.StartCoroutine(ILoad());
        }
    }
}
