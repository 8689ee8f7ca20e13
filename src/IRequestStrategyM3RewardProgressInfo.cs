/*
 * Reads the two reward progress percentages, named 2 and 3, as integers.
 */
using Model;

public interface IRequestStrategyM3RewardProgressInfo
{
    int GetPercentRewardProgress_2();
    int GetPercentRewardProgress_3();
}
