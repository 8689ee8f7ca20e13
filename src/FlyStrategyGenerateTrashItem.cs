/// <summary>
/// A trash item is thrown from the boss in a two-cell arc, growing to full size.
/// </summary>
public class FlyStrategyGenerateTrashItem : FlyStrategyGenerateGrowItem
{
}
