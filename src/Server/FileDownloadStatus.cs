/*
 * Data holder pairing a web request with flags for timeout and reachability.
 */
using UnityEngine.Networking;

namespace Server
{
    public class FileDownloadStatus
    {
        public UnityWebRequest webRequest;
        public bool requestTimeOut;
        public bool internetReachabilityIssues;
    }
}
