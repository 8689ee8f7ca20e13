using System.Collections.Generic;
using Model;

/// <summary>
/// Looks up the list of episode-completed rewards for a location given by name.
/// </summary>
public interface ILocationpPoperty
{
    List<ModelRewardEpisodeCompleted> GetAllReward(string locationName);
}
