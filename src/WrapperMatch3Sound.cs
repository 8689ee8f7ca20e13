/*
 * The single instance is created lazily and holds no other state. Most methods pass one fixed
 * eSoundsM3 value to AudioPlayer.PlaySound. The goal-fly sound uses the looped play and stop pair.
 * The destroy methods choose their clip from life and type, and the match and congratulation
 * methods build an enum name from a clamped number.
 */
using System;
using AudioSystem;

/// <summary>
/// Facade over AudioPlayer for the match-3 board: callers name a sound by what happens, each
/// method plays its eSoundsM3 clip. The goal-fly loop runs while any piece flies to a goal, as
/// every play is matched by a stop.
/// </summary>
public class WrapperMatch3Sound
{
	private static WrapperMatch3Sound m_Instance;

	public static WrapperMatch3Sound Instance
	{
		get
		{
			// The instance is created on first access and nothing resets it.
			if (m_Instance == null)
			{
				m_Instance = new WrapperMatch3Sound();
			}
			return m_Instance;
		}
	}

	public void PlayLoopSound_GoalFly()
	{
		// Play and stop must name the same clip; this pair is the only looped sound in the class.
		AudioPlayer.PlayLoopedSingleSound(eSoundsM3.TA_M3_Goal_Fly);
	}

	public void StopPlayLoopSound_GoalFly()
	{
		AudioPlayer.StopLoopedSingleSound(eSoundsM3.TA_M3_Goal_Fly);
	}

	public void PlaySoundAllGroupBlockDestroy()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Block_Group_Destroy);
	}

	public void PlaySound_BlockOccupantMove()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Block_Occupant_Move);
	}

	public void PlaySound_BoosterHummer()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Booster_Hammer);
	}

	public void PlaySound_ChargeChargedBooster()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Charge_Charged_Booster);
	}

	public void PlaySound_ChargedBoosterFill()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Charged_Booster_Fill);
	}

	public void PlaySound_ComboItemXXL_Explosion()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Combo_XXL_Explosion);
	}

	public void PlaySound_CreateComboItem()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Create_Combo_Item);
	}

	public void PlaySound_CreateTileBlockCover()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Create_Tile_Block_Cover);
	}

	public void PlaySound_DestroyComboItem(ItemType type)
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Destroy_Combo_Item);
	}

	public void PlaySound_DestroyMark()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Destroy_Mark);
	}

	public void PlaySound_DestroyWall()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Destroy_Wall);
	}

	public void PlaySound_FallItem(ItemType type)
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Fall_Item);
	}

	public void PlaySound_GamePieceReachedHUDGoal()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_HUD_Goal_Piece);
	}

	public void PlaySound_SimpleItemReachedHUDGoal()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_HUD_Goal_Item);
	}

	public void PlaySound_ItemWalkerFindChest()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Walker_Find_Chest);
	}

	public void PlaySound_Match_XXL_XXL()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Match_XXL_XXL);
	}

	public void PlaySound_MoveTraveler()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Move_Traveler);
	}

	public void PlaySound_PathTargetMove()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Path_Target_Move);
	}

	public void PlaySound_PathTargetPortalIn()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Path_Target_Portal_In);
	}

	public void PlaySound_PathTargetPortalOut()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Path_Target_Portal_Out);
	}

	public void PlaySound_TapTargetPathPortal()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Tap_Path_Portal);
	}

	public void PlaySound_Swap()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Swap);
	}

	public void PlaySound_TapFallCover(CoverType type)
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Tap_Cover);
	}

	public void PlaySound_TapItem(ItemType type)
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Tap_Item);
	}

	public void PlaySound_Wall()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Wall);
	}

	public void PlaySound_WallUndestroyable()
	{
		AudioPlayer.PlaySound(eSoundsM3.TA_M3_Wall_Undestroyable);
	}

	/// <summary>
	/// An item that keeps a life after the hit sounds a hit; gold and ingredients have their own
	/// sound when they go.
	/// </summary>
	public void PlaySound_DestroyItem(ItemType type, int life)
	{
		// A life above 1 picks the hit clip whatever the type; otherwise the type picks the clip.
		// For example, gold with life 2 plays a hit, and gold with life 1 plays the gold destroy
		// clip.
		if (life > 1)
		{
			AudioPlayer.PlaySound(eSoundsM3.TA_M3_Hit_Item);
		}
		else if (type == ItemType.ITEM_GOLD)
		{
			AudioPlayer.PlaySound(eSoundsM3.TA_M3_Destroy_Item_Gold);
		}
		else if (type == ItemType.ITEM_INGREDIENT_1 || type == ItemType.ITEM_INGREDIENT_2 || type == ItemType.ITEM_INGREDIENT_3)
		{
			AudioPlayer.PlaySound(eSoundsM3.TA_M3_Destroy_Ingredient);
		}
		else
		{
			// Only this fallback clip plays with a random pitch.
			AudioPlayer.PlaySoundRandomPitch(eSoundsM3.TA_M3_Destroy_Item);
		}
	}

	public void PlaySound_DestroyTile(int life)
	{
		// The split matches the items: life 2 or more plays the hit clip, and 1 or less plays the
		// destroy clip.
		AudioPlayer.PlaySound(life > 1 ? eSoundsM3.TA_M3_Hit_Tile : eSoundsM3.TA_M3_Destroy_Tile);
	}

	public void PlaySound_DestroyTileBlock(int life)
	{
		AudioPlayer.PlaySound(life > 1 ? eSoundsM3.TA_M3_Hit_Tile_Block : eSoundsM3.TA_M3_Destroy_Tile_Block);
	}

	/// <summary>
	/// Each further match of one turn sounds one step higher, up to the fifth.
	/// </summary>
	public void PlaySound_Matches(int countMatchesForOnePlayerTurn)
	{
		// Zero or negative counts become 1, and anything past 5 becomes 5, so 7 matches play
		// TA_M3_Match_5.
		int index = Math.Clamp(countMatchesForOnePlayerTurn, 1, 5);
		// Enum.Parse throws ArgumentException if the built name is not an eSoundsM3 member, so
		// TA_M3_Match_1 through TA_M3_Match_5 must all exist.
		AudioPlayer.PlaySound((eSoundsM3)Enum.Parse(typeof(eSoundsM3), "TA_M3_Match_" + index));
	}

	/// <summary>
	/// The voice matches the congratulation picture shown, ids 0 to 2.
	/// </summary>
	public void PlaySound_CongratsM3Trito(int speakIndex)
	{
		// Ids 0 to 2 become suffixes 1 to 3, and out-of-range ids are clamped, so -1 plays
		// TA_M3_Congrats_Trito_1 and 4 plays TA_M3_Congrats_Trito_3.
		AudioPlayer.PlaySound((eSoundsM3)Enum.Parse(typeof(eSoundsM3), "TA_M3_Congrats_Trito_" + (Math.Clamp(speakIndex, 0, 2) + 1)));
	}
}
