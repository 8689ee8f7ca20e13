/*
 * Load state whose Load starts a coroutine on supportMonoBehaviour that logs an error line and
 * finishes after one frame; StopLoad stops all coroutines on that behaviour.
 */
using Server;
using System.Collections;
using UnityEngine;

namespace Server
{
    public class LoadAssetBundleNoConnectedServer : AbstractLoadAssetBundle
    {

        public LoadAssetBundleNoConnectedServer()
        {
        }

        public override void StopLoad()
        {
            supportMonoBehaviour.StopAllCoroutines();
        }

        public override void Load()
        {
            supportMonoBehaviour.StartCoroutine(ILoad());
        }

        private IEnumerator ILoad()
        {
            Debug.LogError("==== Load Asset Bundle No Connected Server");
            // Yielding null lets the coroutine finish on the next frame.
            yield return null;
        }

    }
}
