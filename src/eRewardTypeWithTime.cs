/// <summary>
/// Timed rewards: the five chest sizes of eChestType plus hard currency.
/// </summary>
public enum eRewardTypeWithTime
{
	eReward_chest_s,
	eReward_chest_m,
	eReward_chest_l,
	eReward_chest_xl,
	eReward_chest_xxl,
	eReward_hard_currency
}
