/// <summary>
/// After a missed landing the explosion piece slides straight to the new cell.
/// </summary>
public class FlyStrategyMoveItemExplosionPiece : FlyStrategyMoveGrowItem
{
}
