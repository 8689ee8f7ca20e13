/*
 * Returns the rewards for a marathon cup tier and a finishing place.
 */
using Model;
using System.Collections.Generic;

public interface IRequestStrategyGameEventMarathonCup
{
    List<ModelRewardMarathonCup> GetRewardForMarathonCup(GameEventMarathonCup type, int place);
}
