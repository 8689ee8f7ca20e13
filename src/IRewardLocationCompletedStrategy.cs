/*
 * Returns the episode-completed rewards for a location given by name.
 */
using System.Collections.Generic;
using Model;

public interface IRewardLocationCompletedStrategy
{
    List<ModelRewardEpisodeCompleted> GetAllReward(string locationName);
}
