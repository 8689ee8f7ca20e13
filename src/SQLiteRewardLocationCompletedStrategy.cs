using System;
using System.Collections.Generic;
using Model;

/// <summary>
/// The prizes for finishing an episode, by episode name such as Location_01_01 (game DB table
/// info_reward_episode_completed).
/// </summary>
public class SQLiteRewardLocationCompletedStrategy : IRewardLocationCompletedStrategy
{
	public List<ModelRewardEpisodeCompleted> GetAllReward(string locationName)
	{
		List<ModelRewardEpisodeCompleted> list = new List<ModelRewardEpisodeCompleted>();
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest(
			"select reward_name, count from info_reward_episode_completed where location_name = @name order by id", ("@name", locationName));
		while (query.Read())
		{
			list.Add(new ModelRewardEpisodeCompleted
			{
				reward_name = (eCollectables)Enum.Parse(typeof(eCollectables), query.GetString(0)),
				count = query.GetInt32(1)
			});
		}

		query.Close();
		return list;
	}
}
