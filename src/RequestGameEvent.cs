/*
 * Static facade that returns every game event with its reward list, loaded by a SQLite strategy
 * created once on first use.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public class RequestGameEvent : MonoBehaviour
{
    static  SQLiteRequestStrategyGameEvent strategy = new SQLiteRequestStrategyGameEvent();

    public static List<ModelInfoRewardGameEvent> GetAllInfoAboutGameEventReward()
    {
        return strategy.GetAllInfoAboutGameEventReward();
    }
}
