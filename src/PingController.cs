/*
 * Wraps a Unity Ping: Ping starts it and IsDone and GetTime poll it, so Ping must be called before
 * either of them.
 */
using UnityEngine;


public class PingController
{
    private Ping _ping;

    public float GetTime()
    {
        return _ping.time;
    }

    public bool IsDone()
    {
        return _ping.isDone;
    }

    public void Ping(string url)
    {
        _ping = new Ping(url);
    }
}
