using System.Collections.Generic;

namespace Model
{
	/// <summary>
	/// A fortune wheel sector: its type, its weight and the list of rewards it holds.
	/// </summary>
	public class ModelInfoSectorFortuneWheel
	{
		public int id;
		public eFortuneWheelSectorType type_sector;
		public float weight;
		public List<ModelRewardForFortuneWheel> modelRewardsForFortuneWheelList;
	}
}
