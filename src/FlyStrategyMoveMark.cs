/// <summary>
/// After a missed landing the mark slides straight to the new cell.
/// </summary>
public class FlyStrategyMoveMark : FlyStrategyMoveGrowItem
{
}
