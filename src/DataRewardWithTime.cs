using System.Collections.Generic;

namespace Model
{
	/// <summary>
	/// A stored timed reward with what the game DB says about its type: the wait and the chest slots.
	/// </summary>
	public class DataRewardWithTime
	{
		public ModelRewardWithTime modelRewardWithTime;
		public int WaitTimeSeconds;
		public List<ModelInfoRewardInChest> infoRewardInChest = new List<ModelInfoRewardInChest>();

		private List<RewardInChest> m_Prizes = new List<RewardInChest>();

		/// <summary>
		/// Draws one prize per slot.
		/// </summary>
		public void InitializePrizes()
		{
			m_Prizes = new List<RewardInChest>();
			List<int> slots = new List<int>();
			foreach (ModelInfoRewardInChest info in infoRewardInChest)
			{
				if (slots.Contains(info.slot))
					continue;
				slots.Add(info.slot);
				List<ModelInfoRewardInChest> slot = infoRewardInChest.FindAll(x => x.slot == info.slot);
				m_Prizes.Add(new StrategyChestRewardRandom(slot, info.PrizeType).GetReward());
			}
		}

		public List<RewardInChest> GetListRewardInChest()
		{
			return m_Prizes;
		}
	}
}
