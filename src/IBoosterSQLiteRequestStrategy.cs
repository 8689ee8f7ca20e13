/*
 * Storage contract for boosters: read all of them, update one, or reset every booster.
 */
using System.Collections.Generic;
using Model;

public interface IBoosterSQLiteRequestStrategy
{
    List<ModelBooster> GetAllBooster();
    void UpdateBooster(ModelBooster modelResource);
    void ResetAllBosters();
}
