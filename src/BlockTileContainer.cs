/// <summary>
/// Tile container: when destroyed it lays tiles on its cell and on every cell within TILE_RADIUS
/// steps (Manhattan distance).
/// </summary>
public class BlockTileContainer : Block
{
	public const int TILE_RADIUS = 2;

	protected override void OnDestroyingGamePiece()
	{
		GameBoardCell center = HostingCell;
		base.OnDestroyingGamePiece();
		for (int column = -TILE_RADIUS; column <= TILE_RADIUS; column++)
		{
			for (int row = -TILE_RADIUS; row <= TILE_RADIUS; row++)
			{
				GameBoardCell cell = center.GameBoard.GetCell(center.Column + column, center.Row + row);
				if (cell != null && System.Math.Abs(column) + System.Math.Abs(row) <= TILE_RADIUS)
				{
					cell.CreateTileFromBlockTileContainer(new Direction(System.Math.Sign(column), System.Math.Sign(row)));
				}
			}
		}
	}
}
