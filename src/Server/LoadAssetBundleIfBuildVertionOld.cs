/*
 * Asset bundle load state whose Load starts a coroutine on supportMonoBehaviour that logs once and
 * ends after one frame. StopLoad stops the coroutines running there.
 */
using Server;
using System.Collections;
using UnityEngine;

namespace Server
{
    public class LoadAssetBundleIfBuildVertionOld : AbstractLoadAssetBundle
    {

        public LoadAssetBundleIfBuildVertionOld()
        {
        }

        public override void StopLoad()
        {
            // StopAllCoroutines halts every coroutine on that behaviour, not only the ones this
            // state started.
            supportMonoBehaviour.StopAllCoroutines();
        }

        public override void Load()
        {
            supportMonoBehaviour.StartCoroutine(ILoad());
        }

        private IEnumerator ILoad()
        {
            Debug.Log("Load Asset Bundle If Build Vertion Old");
            yield return null;
        }

    }
}
