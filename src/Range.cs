namespace Model
{
	/// <summary>
	/// Inclusive bounds of a prize amount.
	/// </summary>
	public class Range
	{
		public int AmountMin;
		public int AmountMax;
	}
}
