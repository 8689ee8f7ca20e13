/// <summary>
/// The timed rewards that are chests; names match eRewardTypeWithTime.
/// </summary>
public enum eChestType
{
	eReward_chest_s,
	eReward_chest_m,
	eReward_chest_l,
	eReward_chest_xl,
	eReward_chest_xxl
}
