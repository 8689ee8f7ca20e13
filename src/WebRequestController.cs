/*
 * Keeps every GET request it creates in a static list so they can be aborted and disposed one at a
 * time or all at once. Requests created elsewhere are not tracked.
 */
using System.Collections.Generic;
using UnityEngine.Networking;

public static class WebRequestController
{

    private static List<UnityWebRequest> webRequestList = new List<UnityWebRequest>();

    public static UnityWebRequest CreateWebRequestGET(string uri)
    {
        UnityWebRequest webRequest = UnityWebRequest.Get(uri);
        webRequestList.Add(webRequest);
        return webRequest;
    }

    public static void DisposeWebRequest(UnityWebRequest webRequest)
    {
        // Matches by reference; a request that is untracked or already removed is ignored.
        int indexItem = webRequestList.FindIndex(item => item == webRequest);
        if (indexItem != -1)
        {
            // Abort comes before Dispose so any transfer still running is stopped.
            webRequestList[indexItem].Abort();
            webRequestList[indexItem].Dispose();
            webRequestList.RemoveAt(indexItem);
        }
    }

    public static void DisposeAllWebRequest()
    {
        for (int i = 0; i < webRequestList.Count; i++)
        {
            webRequestList[i].Abort();
            webRequestList[i].Dispose();
        }
        // The list is cleared after the loop rather than during it, so the indices do not shift
        // while iterating.
        webRequestList.Clear();
    }
}
