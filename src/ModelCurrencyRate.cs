/*
 * Prices a duration in seconds by linear interpolation between five anchor points: one second,
 * minute, hour, day and week. The default constructor sets rates of 20, 20, 59, 173 and 692 at
 * those points. The other constructor uses one price at every anchor, so any duration costs the
 * same. SetRate replaces the rate at a single anchor.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModelCurrencyRate
{
    public enum Intervals
    {
        Seconds,
        Minutes,
        Hours,
        Days,
        Weeks
    }

    private SortedDictionary<int, int> m_Rates;
    /// <summary>
    /// Anchor times in seconds, indexed in the order of the Intervals enum.
    /// </summary>
    private readonly int[] INTERVALS = new int[] { 1, 60, 3600, 86400, 604800 };

    public ModelCurrencyRate()
    {
        m_Rates = new SortedDictionary<int, int>();
        m_Rates.Add(INTERVALS[0], 20);
        m_Rates.Add(INTERVALS[1], 20);
        m_Rates.Add(INTERVALS[2], 59);
        m_Rates.Add(INTERVALS[3], 173);
        m_Rates.Add(INTERVALS[4], 692);
    }

    public ModelCurrencyRate(int fixedPrice)
    {
        m_Rates = new SortedDictionary<int, int>();
        m_Rates.Add(INTERVALS[0], fixedPrice);
        m_Rates.Add(INTERVALS[1], fixedPrice);
        m_Rates.Add(INTERVALS[2], fixedPrice);
        m_Rates.Add(INTERVALS[3], fixedPrice);
        m_Rates.Add(INTERVALS[4], fixedPrice);
    }

    /// <summary>
    /// SetRate only passes anchor times, so this always finds an existing key.
    /// </summary>
    private void SetRateAtPoint(int time, int rate)
    {
        if (m_Rates.ContainsKey(time))
        {
            m_Rates[time] = rate;
        }
        else
        {
            m_Rates.Add(time, rate);
        }
    }

    public void SetRate(Intervals interval, int rate)
    {
        SetRateAtPoint(INTERVALS[(int)interval], rate);
    }

    /// <summary>
    /// Durations below one second get the one-second rate, and durations above one week get the
    /// weekly rate.
    /// </summary>
    public int GetPriceForSeconds(int seconds)
    {
        // minimum case, we return the lowest amount
        if (seconds < INTERVALS[0])
        {
            return m_Rates[INTERVALS[0]];
        }

        // maximum case, we return the highest amount
        if (seconds > INTERVALS[INTERVALS.Length - 1])
        {
            return m_Rates[INTERVALS[INTERVALS.Length - 1]];
        }

        // any other case we try to interpolate between two given points which one we are
        int start = 0;
        int end = 1;

        // The first bracket that contains seconds wins, so an exact anchor such as 60 falls in
        // [1,60] with f=1 and returns that anchor's rate.
        for (int i = 0; i < INTERVALS.Length - 1; i++)
        {
            if (seconds >= INTERVALS[i] && seconds <= INTERVALS[i + 1])
            {
                start = INTERVALS[i];
                end = INTERVALS[i + 1];

                break;
            }
        }

        // Example with default rates: 1800 seconds gives f=(1800-60)/3540≈0.49, and
        // 20+39×0.49≈39.2, which rounds to 39.
        float f = Mathf.InverseLerp(start, end, seconds);

        return Mathf.RoundToInt(Mathf.Lerp(m_Rates[start], m_Rates[end], f));
    }
}
