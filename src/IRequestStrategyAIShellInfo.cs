/*
 * Returns a dictionary of integers keyed by shell opening type.
 */
using System.Collections.Generic;
using Model;

public interface IRequestStrategyAIShellInfo
{
    Dictionary<eTypeOpeningShell, int> GetAIShellInfoDictionary();
}
