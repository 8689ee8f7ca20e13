/// <summary>
/// What one opened shell gave: the collectable and its count.
/// </summary>
public class RewardProperties
{
	private readonly int m_RewardCount;

	public RewardProperties(eCollectables rewardType, int rewardCount)
	{
		RewardType = rewardType;
		m_RewardCount = rewardCount;
	}

	public eCollectables RewardType { get; private set; }

	public int GetRewardCount()
	{
		return m_RewardCount;
	}
}
