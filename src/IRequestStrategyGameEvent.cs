/*
 * Returns a list with info on all game event rewards.
 */
using Model;
using System.Collections.Generic;

public interface IRequestStrategyGameEvent
{
    List<ModelInfoRewardGameEvent> GetAllInfoAboutGameEventReward();
}
