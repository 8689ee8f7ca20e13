/// <summary>
/// Boosters; names match the booster rows, the purchase names and eCollectables.
/// </summary>
public enum eBooster
{
	booster_Hummer,
	booster_ChangeItem,
	booster_Combo_S,
	booster_Combo_M,
	booster_Combo_L,
	booster_Combo_XL,
	booster_Combo_XXL,
	booster_Combo_S_M,
	booster_Combo_L_XXL
}
