namespace Model
{
	/// <summary>
	/// A price in hard currency, looked up by name (a booster or a bought reward attempt).
	/// </summary>
	public class ModelPurchasesCommon
	{
		public int id;
		public string name;
		public int currency_hard;
	}
}
