/*
 * The four kinds of daily reward: soft and hard currency, and two boosters.
 */
namespace Model
{
	public enum eDailyReward
	{
		soft,
		hard,
		booster_Hummer,
		booster_ChangeItem
	}
}
