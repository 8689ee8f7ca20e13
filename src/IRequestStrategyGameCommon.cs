/*
 * Reads an integer common game setting by its string key.
 */
using Model;

public interface IRequestStrategyGameCommon
{
    int GetCommonValueByKey(string key);
}
