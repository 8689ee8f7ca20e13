using Model;

/// <summary>
/// The percents of the move limit at which the second and third match-3 rewards open, kept in the
/// game DB table info_common.
/// </summary>
public class SQLiteRequestStrategyRewardProgressInfo : IRequestStrategyM3RewardProgressInfo
{
	public int GetPercentRewardProgress_2()
	{
		return GetPercent("percent_reward_progress_2");
	}

	public int GetPercentRewardProgress_3()
	{
		return GetPercent("percent_reward_progress_3");
	}

	private int GetPercent(string key)
	{
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorGameDB.PerformRequest("select value from info_common where key = @key", ("@key", key));
		int result = query.Read() ? query.GetInt32(0) : 0;
		query.Close();
		return result;
	}
}
