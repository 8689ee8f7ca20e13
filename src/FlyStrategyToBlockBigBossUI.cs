/// <summary>
/// An item arcs to the boss panel, which takes one life off the boss on landing.
/// </summary>
public class FlyStrategyToBlockBigBossUI : FlyStrategyMark
{
}
