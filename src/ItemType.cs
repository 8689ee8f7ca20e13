/// <summary>
/// item type is integer.
/// it needed for explosion factory because all cells have opportunity do explosion like cube type item
/// </summary>
public enum ItemType
{ 
    /// <summary>
    /// Combos sit below the marker at -30. Special items run from -25 to -11, above the marker at
    /// -10.
    /// </summary>
    ITEM_COMBO_CHARGED = -35,
	ITEM_COMBO_S = -34,
	ITEM_COMBO_M = -33,
	ITEM_COMBO_L = -32,
    ITEM_COMBO_XL = -31,
	
	ITEM_ABOVE_THIS_ITS_COMBO_ITEM = -30,
	
	ITEM_RANDOM = -25,

    ITEM_EXTRA_MOVE_1 = -24,
    ITEM_EXTRA_MOVE_2 = -23,
    ITEM_EXTRA_MOVE_3 = -22,
    ITEM_EXTRA_MOVE_4 = -21,
    ITEM_EXTRA_MOVE_5 = -20,
    ITEM_GOLD = -19,

    ITEM_TRASH_1 = -18,
    ITEM_TRASH_2 = -17,
    ITEM_TRASH_3 = -16,

    ITEM_INGREDIENT_3 = -15,
    ITEM_INGREDIENT_2 = -14,
    ITEM_INGREDIENT_1 = -13,

    ITEM_PATH_TARGET = -12,
    ITEM_PATH_WALKER = -11,

    ITEM_BELLOW_ITS_MATCHES_ITEM = -10,

    // all types better leave ONLY before ITEM_EXPLOSION_1
    // do not mix up

    ITEM_EXPLOSION_1 = -6,
    ITEM_EXPLOSION_2 = -5,
    ITEM_EXPLOSION_3 = -4,
    ITEM_EXPLOSION_4 = -3,
    ITEM_EXPLOSION_5 = -2,
	
    ITEM_EXPLOSION_6 = -1,


    ITEM_NONE = 0, // can be 0 or another negative number except item!

    /// <summary>
    /// Matchable colours are 1 to 6; explosions take -6 to -1, just below ITEM_NONE.
    /// </summary>
    ITEM_1 = 1,
    ITEM_2 = 2,
    ITEM_3 = 3,
    ITEM_4 = 4,
    ITEM_5 = 5,
    ITEM_6 = 6,

    // Older names used by some files, and types this game never creates.
    NONE = ITEM_NONE,
    ITEM_UNKNOW = ITEM_NONE,
    ITEM_INDICATOR_TYPES_MAX = ITEM_BELLOW_ITS_MATCHES_ITEM,
    ITEM_HORIZONTAL_ROCKET = ITEM_ABOVE_THIS_ITS_COMBO_ITEM,
    ITEM_COMBO_TETRIS = ITEM_COMBO_S,
    ITEM_COMBO_SEGMENT = ITEM_COMBO_M,
    ITEM_TRASH = ITEM_TRASH_1,
    ITEM_OCCUPANT = -29,
    ITEM_OCCUPANT_UNDESTROYABLE = -28,
    ITEM_COMBO_EXTRA_MOVES_S_Q = -27,
    ITEM_COMBO_EXTRA_MOVES_L_Q = -26,
    ITEM_COLOR_BOMB = -9,
    ITEM_MYSTERY_BOX = -8,
    ITEM_PANDORA_BOX = -7,
    ITEM_UNSTABLE_MOLECULES = -36,
    ITEM_BOMB = -37,
    ITEM_BOMB_3x3 = -38,
    ITEM_BOMB_5x5 = -39,
    ITEM_BOMB_RAND_2 = -40,
    ITEM_BOMB_RAND_4 = -41,
    ITEM_BOMB_RAND_6 = -42,
}
