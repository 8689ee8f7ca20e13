namespace Model
{
	/// <summary>
	/// A timed reward (chest) won in match-3, a row of the user DB table reward_with_time.
	/// </summary>
	public class ModelRewardWithTime
	{
		public int id;
		public eRewardTypeWithTime DelayedRewardType;
		public eStatusRewardWithTime StatusReward;
		public string StartDateTimer;
		public int afterMatch3Level;
	}
}
