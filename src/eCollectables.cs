/// <summary>
/// Everything a reward can hand out: currencies, resources and boosters (same names as eResource
/// and eBooster).
/// </summary>
public enum eCollectables
{
	soft,
	hard,
	resource_1,
	resource_2,
	resource_3,
	resource_4,
	resource_5,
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
