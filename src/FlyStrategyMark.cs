/// <summary>
/// A mark arcs to its goal in the HUD, bending the other way from the item flight.
/// </summary>
public class FlyStrategyMark : FlyStrategyItem
{
	public FlyStrategyMark() : base(15f, -GameBoardCell.CELL_SIZE)
	{
	}
}
