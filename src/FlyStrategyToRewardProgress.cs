/// <summary>
/// A charge piece arcs from a destroyed combo to the reward progress bar.
/// </summary>
public class FlyStrategyToRewardProgress : FlyStrategyToChargedBooster
{
}
