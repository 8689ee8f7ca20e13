/*
 * Static facade returning the rewards for one cup type whose place range includes the given place.
 * The filtering happens inside the SQLite strategy.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public class RequestGameEventMarathonCup
{
    static SQLiteRequestStrategyGameEventMarathonCup strategy = new SQLiteRequestStrategyGameEventMarathonCup();

    public static List<ModelRewardMarathonCup> GetRewardForMarathonCup(GameEventMarathonCup type,int place)
    {
        return strategy.GetRewardForMarathonCup(type , place);
    }
}
