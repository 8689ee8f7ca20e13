/*
 * Returns return-to-game rewards for the minutes since the player last entered.
 */
using System.Collections.Generic;
using Model;

public interface IReturnGameRewardRequestStrategy
{
    List<ModelReturnGameReward> GetAllReturnGameReward(double timeLastEnterToGameInMinutes);
}
