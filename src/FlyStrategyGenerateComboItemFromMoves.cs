/// <summary>
/// A left-over move arcs from the move counter to the cell that becomes a combo item.
/// </summary>
public class FlyStrategyGenerateComboItemFromMoves : FlyStrategyItem
{
	public FlyStrategyGenerateComboItemFromMoves() : base(20f, 2 * GameBoardCell.CELL_SIZE)
	{
	}
}
