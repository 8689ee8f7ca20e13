/*
 * Returns a list with info for all fortune wheel sectors.
 */
using Model;
using System.Collections.Generic;

public interface IRequestStrategyFortuneWheel
{
    List<ModelInfoSectorFortuneWheel> GetAllInfoAboutFortuneWheel();
}
