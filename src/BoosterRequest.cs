/*
 * Static entry point for booster data. Each call is passed to one SQLite-backed strategy, which is
 * created once when the class is first used.
 */
using System.Collections.Generic;
using Model;
using UnityEngine;

public static class BoosterRequest
{
    static  IBoosterSQLiteRequestStrategy strategy = new BoosterSQLiteRequestStrategy();

    public static List<ModelBooster> GetAllBooster()
    {
        return strategy.GetAllBooster();
    }

    public static void UpdateBooster(ModelBooster modelBooster)
    {
        strategy.UpdateBooster(modelBooster);
    }

    public static void ResetAllBosters()
    {
        strategy.ResetAllBosters();
    }
}
