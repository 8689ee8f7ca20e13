/// <summary>
/// A treasure rises in a high, slow arc to its goal in the HUD.
/// </summary>
public class FlyStrategyTreasure : FlyStrategyItem
{
	public FlyStrategyTreasure() : base(10f, 2 * GameBoardCell.CELL_SIZE)
	{
	}
}
