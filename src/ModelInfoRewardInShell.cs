/*
 * One shell reward: its collectable kind, count and float weight.
 */
namespace Model
{
	public class ModelInfoRewardInShell
	{
		public int id;
		public eCollectables name_reward;
		public int count_reward;
		public float weight;
	}
}
