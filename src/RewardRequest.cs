/*
 * Forwards timed-reward and shell-reward calls to one SQLiteRewardRequestStrategy created on first
 * use. Create, update and delete all work on the same model: create fills in its id, and update
 * and delete match rows by that id.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// Static facade over the timed rewards (chests) and the shell rewards.
/// </summary>
public static class RewardRequest
{
	static IRewardRequestStrategy strategy = new SQLiteRewardRequestStrategy();

	public static void CreateRewardWithTime(ModelRewardWithTime modelRewardWithTime)
	{
		// After this returns, modelRewardWithTime.id holds the id of the new row.
		strategy.CreateRewardWithTime(modelRewardWithTime);
	}

	public static void UpdateRewardWithTime(ModelRewardWithTime modelRewardWithTime)
	{
		strategy.UpdateRewardWithTime(modelRewardWithTime);
	}

	public static void DeleteRewardWithTime(ModelRewardWithTime modelRewardWithTime)
	{
		strategy.DeleteRewardWithTime(modelRewardWithTime);
	}

	public static void ResetAllRewardWithTime()
	{
		strategy.ResetAllRewardWithTime();
	}

	public static List<ModelRewardWithTime> GetAllRewardWithTime()
	{
		return strategy.GetAllRewardWithTime();
	}

	public static List<DataRewardWithTime> LoadAllDataRewardWithTime()
	{
		// Each item pairs a stored reward with its wait time and chest slots from the game DB.
		return strategy.LoadAllDataRewardWithTime();
	}

	public static List<ModelInfoRewardInShell> GetAllInfoByTypeOpeningShell(eTypeOpeningShell typeOpeningShell)
	{
		return strategy.GetAllInfoByTypeOpeningShell(typeOpeningShell);
	}

	public static ModelInfoRewardInShell GetModelInfoRewardInShellForNumberLevel(int numberLevel, int numberTry)
	{
		// Null when the level and try have no preset reward.
		return strategy.GetModelInfoRewardInShellForNumberLevel(numberLevel, numberTry);
	}
}
