/// <summary>
/// An item of a match slides straight into the cell where the combo item is made.
/// </summary>
public class FlyStrategyItemCreateComboItem : FlyStrategyMoveGrowItem
{
}
