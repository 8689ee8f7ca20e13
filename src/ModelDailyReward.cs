/*
 * A daily reward row: its day, reward kind and count.
 */
namespace Model
{
	public class ModelDailyReward
	{
		public int id;
		public int id_day;
		public eDailyReward name_reward;
		public int count_reward;
	}
}
