/*
 * Pluggable way to choose the shell reward info to grant.
 */
using Model;

public interface IStrategyShellReward
{
    ModelInfoRewardInShell GetReward();
}
