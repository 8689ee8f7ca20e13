using System.Collections.Generic;
using Model;

/// <summary>
/// Static facade over the episode completion prizes.
/// </summary>
public static class RewardEpisodeCompletedRequest
{
	static IRewardLocationCompletedStrategy strategy = new SQLiteRewardLocationCompletedStrategy();

	public static List<ModelRewardEpisodeCompleted> GetAllReward(string locationName)
	{
		return strategy.GetAllReward(locationName);
	}
}
