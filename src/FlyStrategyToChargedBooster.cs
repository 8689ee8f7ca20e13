/// <summary>
/// A charge piece arcs from a destroyed combo to the charged booster button.
/// </summary>
public class FlyStrategyToChargedBooster : FlyStrategyItem
{
	public FlyStrategyToChargedBooster() : base(20f, GameBoardCell.CELL_SIZE)
	{
	}
}
