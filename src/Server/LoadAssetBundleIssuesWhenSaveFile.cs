/*
 * Load state for save-file problems. The constructor fetches the issues window from the pool
 * manager. Load then starts a coroutine that waits for that window's GameObject to become
 * inactive, pops the window, and subscribes a retry handler that switches to a new LoadAssetBundle
 * state.
 */
using Server;
using System.Collections;
using UnityEngine;

namespace Server
{
    public class LoadAssetBundleIssuesWhenSaveFile : AbstractLoadAssetBundle
    {

        ViewWindowIssuesWhenSaveFile windowIssuesWhenSaveFile;

        public LoadAssetBundleIssuesWhenSaveFile()
        {
            // The as cast yields null if the returned view is not a ViewWindowIssuesWhenSaveFile.
            windowIssuesWhenSaveFile = UnityPoolManager.Instance.
                GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowIssuesWhenSaveFile)
                .GetViewWindow() as ViewWindowIssuesWhenSaveFile;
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
            Debug.Log("Load Asset Bundle Issues When Save File");

            // Checks once per frame; if the window is already inactive, the loop is skipped.
            while (windowIssuesWhenSaveFile.gameObject.activeSelf)
            {
                yield return null;
            }

            UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowIssuesWhenSaveFile);

            /// Suscribe to event button 
            windowIssuesWhenSaveFile.OnClickButtonRetry += delegate ()
            {
                // The handler is added only after the wait and Pop, so a retry click before then
                // does not reach it.
                setNewStateLoadAssetBundle(new LoadAssetBundle());
            };
        }

    }
}
