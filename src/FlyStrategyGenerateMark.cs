/// <summary>
/// A mark is thrown from its block in a two-cell arc, growing to full size.
/// </summary>
public class FlyStrategyGenerateMark : FlyStrategyGenerateGrowItem
{
}
