/*
 * A reward for a completed episode: its collectable kind and count.
 */
namespace Model
{
	public class ModelRewardEpisodeCompleted
	{
		public eCollectables reward_name;
		public int count;
	}
}
