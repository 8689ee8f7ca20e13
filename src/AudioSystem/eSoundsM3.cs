/*
 * Names of the match-3 sound clips. AudioData.GetClip turns a value into its name with ToString
 * and loads that clip from Resources/Audio/Sounds, so renaming a value also means renaming its
 * clip file. If no clip has that name, GetClip returns null.
 */
namespace AudioSystem
{
	/// <summary>
	/// Match-3 sounds; each name is the clip name under Resources/Audio/Sounds.
	/// </summary>
	public enum eSoundsM3
	{
		TA_M3_Goal_Fly,
		TA_M3_Block_Group_Destroy,
		TA_M3_Block_Occupant_Move,
		TA_M3_Booster_Hammer,
		TA_M3_Charge_Charged_Booster,
		TA_M3_Charged_Booster_Fill,
		TA_M3_Combo_XXL_Explosion,
		TA_M3_Create_Combo_Item,
		TA_M3_Create_Tile_Block_Cover,
		TA_M3_Destroy_Combo_Item,
		TA_M3_Destroy_Mark,
		TA_M3_Destroy_Wall,
		TA_M3_Fall_Item,
		TA_M3_HUD_Goal_Piece,
		TA_M3_HUD_Goal_Item,
		TA_M3_Walker_Find_Chest,
		TA_M3_Match_XXL_XXL,
		TA_M3_Move_Traveler,
		TA_M3_Path_Target_Move,
		TA_M3_Path_Target_Portal_In,
		TA_M3_Path_Target_Portal_Out,
		TA_M3_Tap_Path_Portal,
		TA_M3_Swap,
		TA_M3_Tap_Cover,
		TA_M3_Tap_Item,
		TA_M3_Wall,
		TA_M3_Wall_Undestroyable,
		TA_M3_Destroy_Item,
		TA_M3_Destroy_Item_Gold,
		TA_M3_Destroy_Ingredient,
		TA_M3_Hit_Item,
		TA_M3_Destroy_Tile,
		TA_M3_Hit_Tile,
		TA_M3_Destroy_Tile_Block,
		TA_M3_Hit_Tile_Block,
		TA_M3_Match_1,
		TA_M3_Match_2,
		TA_M3_Match_3,
		TA_M3_Match_4,
		TA_M3_Match_5,
		TA_M3_Congrats_Trito_1,
		TA_M3_Congrats_Trito_2,
		TA_M3_Congrats_Trito_3
	}
}
