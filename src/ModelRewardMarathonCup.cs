namespace Model
{
	/// <summary>
	/// A prize for places min_place..max_place of a cup (game DB column type_mathon_cup).
	/// </summary>
	public class ModelRewardMarathonCup
	{
		public int id;
		public GameEventMarathonCup type_marathone_cup;
		public int min_place;
		public int max_place;
		public eCollectables name_reward;
		public int count_reward;
	}
}
