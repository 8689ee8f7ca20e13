/*
 * A game event reward for one phase: its collectable kind and count.
 */
namespace Model
{
	public class ModelRewardGameEvent
	{
		public int id;
		public GameEventType type_game_event;
		public int phase;
		public eCollectables name_reward;
		public int count_reward;
	}
}
