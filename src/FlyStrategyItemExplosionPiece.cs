/// <summary>
/// A piece of an exploding item is thrown in a two-cell arc to the cell it kicks.
/// </summary>
public class FlyStrategyItemExplosionPiece : FlyStrategyGenerateGrowItem
{
}
