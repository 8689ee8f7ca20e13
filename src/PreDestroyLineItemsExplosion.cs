/// <summary>
/// Marks in advance what a LineItemsExplosion from the same cell and direction will hit.
/// </summary>
public class PreDestroyLineItemsExplosion
{
	public void Init(GameBoardCell cell, Direction direction)
	{
		GameBoard board = cell.GameBoard;
		for (int column = cell.Column + direction.x, row = cell.Row + direction.y; board.CellInBoardRange(column, row); column += direction.x, row += direction.y)
		{
			GameBoardCell target = board.GetCell(column, row);
			if (target != null && target.HasContent)
			{
				target.Content.PreDestroyGameBoardPieceByComboItem(LineItemsExplosion.GetWhoDestroyMeType(direction), direction);
			}
		}
	}
}
