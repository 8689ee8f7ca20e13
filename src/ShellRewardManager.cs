using System.Collections.Generic;
using Model;

/// <summary>
/// The shells of the reward window after a won level. The reward bar gives one free attempt, and
/// one more for each further threshold it passed; attempts can also be watched or bought. Each
/// attempt opens a shell whose prize, preset for the level's try or drawn by the way the attempt
/// was earned, is credited at once.
/// </summary>
public class ShellRewardManager
{
	public static readonly float TOTAL_PERCENT_REWARD_PROGRESS = 100f;
	/// <summary>
	/// Reward bar percents at which the first, second and third shells open.
	/// </summary>
	public static readonly float[] REWARD_PERCENT_PROGRESS = { 0f, 50f, 100f };
	/// <summary>
	/// Soft currency paid for every won level.
	/// </summary>
	public static readonly int REWARD_ENERGY_COUNT = 10;
	public static readonly int MAX_SIZE_PURCHASE_ATTEMPT_FOR_ONE_TIME = 3;

	private Queue<eTypeOpeningShell> m_Attempts;
	private List<RewardProperties> m_OpenedReward;

	public int AttemptOpenReward
	{
		get { return m_Attempts.Count; }
	}

	public int FreeAttemptOpenReward { get; private set; }

	public void Init()
	{
		m_Attempts = new Queue<eTypeOpeningShell>();
		m_OpenedReward = new List<RewardProperties>();
		int percent = Match3Manager.Instance.GetTotalPercentRewardProgress();
		FreeAttemptOpenReward = 0;
		for (int i = 0; i < REWARD_PERCENT_PROGRESS.Length; i++)
		{
			if (percent >= REWARD_PERCENT_PROGRESS[i])
			{
				FreeAttemptOpenReward++;
			}
		}
	}

	public void AddAttemptAwardForFree()
	{
		AddAttempts(eTypeOpeningShell.free, FreeAttemptOpenReward);
	}

	public void AddAttemptAwardForAds()
	{
		AddAttempts(eTypeOpeningShell.ads, 1);
	}

	public void AddAttemptAwardForPurchase(int count)
	{
		AddAttempts(eTypeOpeningShell.purchase, count);
	}

	private void AddAttempts(eTypeOpeningShell type, int count)
	{
		for (int i = 0; i < count; i++)
		{
			m_Attempts.Enqueue(type);
		}
	}

	/// <summary>
	/// Spends the oldest attempt; the caller checks that one is left.
	/// </summary>
	public RewardProperties OpenReward()
	{
		eTypeOpeningShell type = m_Attempts.Dequeue();
		int shellId = m_OpenedReward.Count + 1;
		ModelInfoRewardInShell info = new StrategyShellRewardPreset(type, eCollectables.soft, shellId).GetReward()
			?? new StrategyShellRewardRandom(type, eCollectables.soft, shellId).GetReward();
		RewardProperties reward = new RewardProperties(info.name_reward, info.count_reward);
		Profile.EditCountCollectables(reward.RewardType, reward.GetRewardCount());
		m_OpenedReward.Add(reward);
		return reward;
	}

	public List<RewardProperties> GetOpenedReward()
	{
		return m_OpenedReward;
	}
}
