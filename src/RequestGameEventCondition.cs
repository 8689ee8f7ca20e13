/*
 * Static facade returning every game event with its phase conditions. The SQLite strategy behind
 * it is created once, when the class is first used.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public class RequestGameEventCondition : MonoBehaviour
{
    static  SQLiteRequestStrategyGameEventCondition strategy = new SQLiteRequestStrategyGameEventCondition();

    public static List<ModelInfoGameEventCondition> GetAllInfoAboutGameEventCondition()
    {
        return strategy.GetAllInfoAboutGameEventCondition();
    }
}
