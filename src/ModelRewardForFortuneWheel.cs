/*
 * A fortune wheel reward: its sector number, collectable kind and count.
 */
namespace Model
{
	public class ModelRewardForFortuneWheel
	{
		public int id;
		public int id_sector_number;
		public eCollectables name_reward;
		public int count_reward;
	}
}
