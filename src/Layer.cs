/// <summary>
/// Values follow declaration order from Cell at 0, so reordering members changes every layer after
/// the change.
/// </summary>
public enum Layer
{   
    Cell,
    Treasure,
    
    // in the Enum You, ... THOU SHOT no change cell order - ELSE ye shot will catch a fire !
    Tile, GameboardBorder, Carpet, WalkerPath,
    
    EffectsBottom,

    Portal,

    Item,

    Block,
	
	Mark,
	BlockGround,
	BlockOccupant,
	
	BlockUnmovableRotation,

	// default combo item layer
	ItemCombo,
	
	Cover,
	
    ItemPathWalkerAndItemPathTarget,

    PortalLight,
    

    // dynamic wall - movable - truncated - generated
    Wall,

    // We using this layer ONLY in editor of board (for draw item on gameboard)
    PointItemMarker,

	Effects,

    BoosterChangeItem,

    // in the Enum You, ... THOU SHOT no change layer order
    GUI
}
