/// <summary>
/// Ordinary blocks count up from 0 and must stay below the marker at 100. Big blocks follow it, so
/// BLOCK_BIG_BOSS is 104.
/// </summary>
public enum BlockType
{
    BLOCK_NONE,
    BLOCK,
    BLOCK_UNMOVABLE,
    BLOCK_HARD,
    BLOCK_HARD_MOVABLE,
    BLOCK_CAGE,

    BLOCK_GROW,

    BLOCK_OCCUPANT,
    BLOCK_OCCUPANT_UNDESTROYABLE,

    BLOCK_TILE_CONTAINER,

    BLOCK_COLOR_CHANGE,

    BLOCK_UNMOVABLE_COLOR_1,
    BLOCK_UNMOVABLE_COLOR_2,
    BLOCK_UNMOVABLE_COLOR_3,
    BLOCK_UNMOVABLE_COLOR_4,
    BLOCK_UNMOVABLE_COLOR_5,
    BLOCK_UNMOVABLE_COLOR_6,

    BLOCK_UNMOVABLE_ROTATION_UP,
    BLOCK_UNMOVABLE_ROTATION_RIGHT,
    BLOCK_UNMOVABLE_ROTATION_DOWN,
    BLOCK_UNMOVABLE_ROTATION_LEFT,

    BLOCK_GROUP,

    BLOCK_GROW_COLOR,

    BLOCK_UNMOVABLE_HOLE,		

    // service type for more convenient use
    // BLOCK_ABOVE_THIS_ITS_??? must be only before this line
    BLOCK_ABOVE_THIS_ITS_BIG_BLOCK = 100,

    // big type block for more convenient use
    BLOCK_BIG_COLOR_CHANGE,
    BLOCK_BIG_FOUR_LOCK,
    BLOCK_BIG_GENERATE_MARK,
    BLOCK_BIG_BOSS,

}
