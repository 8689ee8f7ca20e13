namespace Model
{
	/// <summary>
	/// The progress a game event needs to finish phase phase.
	/// </summary>
	public class ModelGameEventCondition
	{
		public int id;
		public GameEventType type_game_event;
		public int phase;
		public int condition;
	}
}
