/*
 * Groups one game event type with its list of reward rows.
 */
using System.Collections.Generic;

namespace Model
{
	public class ModelInfoRewardGameEvent
	{
		public int id;
		public GameEventType type_game_event;
		public List<ModelRewardGameEvent> modelRewardsGameEventList;
	}
}
