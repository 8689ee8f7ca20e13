/// <summary>
/// A grow item is thrown from its block in a two-cell arc, growing to full size.
/// </summary>
public class FlyStrategyGenerateGrowItem : FlyStrategyItem
{
	public FlyStrategyGenerateGrowItem() : base(15f, 2 * GameBoardCell.CELL_SIZE)
	{
	}
}
