/*
 * Groups one game event type with its list of phase condition rows.
 */
using System.Collections.Generic;

namespace Model
{
	public class ModelInfoGameEventCondition
	{
		public int id;
		public GameEventType type_game_event;
		public List<ModelGameEventCondition> modelGameEventConditionList;
	}
}
