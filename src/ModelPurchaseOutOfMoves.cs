namespace Model
{
	/// <summary>
	/// A continue offer; booster_1 and booster_2 are eBooster names or empty.
	/// </summary>
	public class ModelPurchaseOutOfMoves
	{
		public int id;
		public int count_currency_hard;
		public int move_count;
		public string booster_1;
		public string booster_2;
	}
}
