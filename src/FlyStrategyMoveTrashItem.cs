/// <summary>
/// After a missed landing the trash item slides straight to the new cell.
/// </summary>
public class FlyStrategyMoveTrashItem : FlyStrategyMoveGrowItem
{
}
