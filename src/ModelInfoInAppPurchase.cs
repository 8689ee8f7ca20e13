/*
 * An in-app purchase offer: count, price as text, and sale id and percent.
 */
namespace Model
{
	public class ModelInfoInAppPurchase
	{
		public int id;
		public int count;
		public string price;
		public int saleId;
		public int salePercent;
	}
}
