/*
 * A reward bundled with an in-app purchase, tied to it by id_in_app_purchase.
 */
namespace Model
{
	public class ModelInfoInAppPurchaseBonusPack
	{
		public int id;
		public int id_in_app_purchase;
		public eCollectables name_reward;
		public int count_reward;
	}
}
