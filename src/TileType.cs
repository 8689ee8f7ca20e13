/// <summary>
/// Tile blocks of a cell; TILE_NONE is 0, the value of a cell without one.
/// </summary>
public enum TileType
{
	TILE_NONE,
	TILE_OCCUPANT_COVER,
}
