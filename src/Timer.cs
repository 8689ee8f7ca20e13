/*
 * Wall-clock countdown driven by a coroutine on a MonoBehaviour the caller supplies. A SetTimer
 * overload fixes the end time and the remaining span, then Start launches the loop. About once a
 * second the loop recomputes the remaining time from DateTime.Now and reports it as short text
 * through OnUpdate. At the end it calls the expiry action and, when repeating, restarts with the
 * same period.
 */
using System;
using UnityEngine;
using System.Collections;

public class Timer
{
    #region Fields

    private DateTime m_StartingTime;
    private DateTime m_EndingTime;
    private TimeSpan m_TimeLeft;
    private TimeSpan m_OneSecond = new TimeSpan(0, 0, 1);

    private bool m_Repeating;
    private bool m_Enabled;

    private Action m_OnExpired;
    private Action<string> m_OnUpdate;

    #endregion

    #region Properties

    public TimeSpan TimeLeft { get { return m_TimeLeft; } set { m_TimeLeft = value; } }
    public Action<string> OnUpdate { get { return m_OnUpdate; } set { m_OnUpdate = value; } }
    public DateTime EndingTime { get { return m_EndingTime; } set { m_EndingTime = value; } }

    #endregion

    #region Methods

    public void SetTimer(DateTime time, Action onExpired, Action<string> onUpdate, bool repeating = false)
    {
        m_OnExpired   = onExpired;
        m_OnUpdate    = onUpdate;
        m_StartingTime = DateTime.Now;
        EndingTime     = time;

        // An end time already in the past leaves zero time remaining.
        if (DateTime.Compare(m_StartingTime, EndingTime) < 0)
        {
            m_TimeLeft = EndingTime.Subtract(m_StartingTime);
        }
        else
        {
            m_TimeLeft = TimeSpan.FromSeconds(0);
        }
        m_Repeating   = repeating;
    }

    public void SetTimer(int days, int hours, int minutes, int seconds, Action onExpired, Action<string> onUpdate, bool repeating = false)
    {
        m_OnExpired    = onExpired;
        m_OnUpdate     = onUpdate;
        m_StartingTime = DateTime.Now;
        m_TimeLeft     = new TimeSpan(days, hours, minutes, seconds);
        EndingTime     = m_StartingTime.Add(m_TimeLeft);
        m_Repeating    = repeating;
    }

    /// <summary>
    /// StartCoroutine runs the loop up to its first yield straight away, so an already expired
    /// timer calls its expiry action before this first text update.
    /// </summary>
    public void Start(MonoBehaviour owner)
    {
        owner.StartCoroutine(Update());
        CallUpdateValue();
    }

    private IEnumerator Update()
    {
        do
        {
            // Remaining time is read from the clock rather than counted in ticks, so slow frames
            // do not make it drift; only the wait between updates follows scaled game time.
            while (DateTime.Compare(DateTime.Now, EndingTime) < 0)
            {
                yield return new WaitForSeconds(1);
                m_TimeLeft = EndingTime.Subtract(DateTime.Now);
                CallUpdateValue();
            }
            m_TimeLeft = new TimeSpan(0, 0, 0);
            Expired();
            yield return null;
            // Repeating restarts from the current time with the original span, so time lost
            // between cycles is not made up.
            if (m_Repeating)
            {
                TimeSpan period = EndingTime.Subtract(m_StartingTime);
                m_StartingTime = DateTime.Now;
                EndingTime     = m_StartingTime.Add(period);
                m_TimeLeft     = period;
                CallUpdateValue();
            }
        } while (m_Repeating);
    }

    /// <summary>
    /// Shows the two largest units: a day or more gives "1d 5h", an hour or more gives "2h 15m",
    /// otherwise "1m 30s".
    /// </summary>
    private void CallUpdateValue()
    {
        string value = string.Empty;
        if (m_TimeLeft.Days > 0)
        {
            value = string.Format("{0}d {1}h", m_TimeLeft.Days, m_TimeLeft.Hours);
        }
        else if (m_TimeLeft.Hours > 0)
        {
            value = string.Format("{0}h {1}m", m_TimeLeft.Hours, m_TimeLeft.Minutes);
        }
        else
        {
            value = string.Format("{0}m {1}s", m_TimeLeft.Minutes, m_TimeLeft.Seconds);
        }

        if (m_OnUpdate != null)
        {
            m_OnUpdate(value);
        }
    }

    public void Pause()
    {
        m_OneSecond = TimeSpan.FromSeconds(0);
    }

    public void Resume()
    {
        m_OneSecond = TimeSpan.FromSeconds(1);
    }

    private void Expired()
    {
        if (m_OnExpired != null)
        {
            m_OnExpired();
        }
    }

    #endregion
}
