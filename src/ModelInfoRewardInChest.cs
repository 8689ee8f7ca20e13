namespace Model
{
	/// <summary>
	/// One possible prize of a chest slot; a slot gives one of its prizes, chosen by Weight.
	/// </summary>
	public class ModelInfoRewardInChest
	{
		public int slot;
		public eCollectables PrizeType;
		public Range range;
		public float Weight;
	}
}
