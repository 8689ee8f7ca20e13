/*
 * Returns a list with info on all game event conditions.
 */
using Model;
using System.Collections.Generic;

public interface IRequestStrategyGameEventCondition
{
    List<ModelInfoGameEventCondition> GetAllInfoAboutGameEventCondition();
}
