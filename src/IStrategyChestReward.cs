/*
 * Pluggable way to choose the reward a chest yields.
 */
using Model;

public interface IStrategyChestReward
{
    RewardInChest GetReward();
}
