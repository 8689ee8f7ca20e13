/*
 * Storage contract for timed rewards, with create, update, delete, reset and two listing forms. It
 * also provides shell reward lookups by opening type, or by level number and try count.
 */
using Model;
using System.Collections.Generic;

public interface IRewardRequestStrategy
{
    void CreateRewardWithTime(ModelRewardWithTime modelRewardWithTime);
    void UpdateRewardWithTime(ModelRewardWithTime modelRewardWithTime);
    void DeleteRewardWithTime(ModelRewardWithTime modelRewardWithTime);
    void ResetAllRewardWithTime();

    List<ModelRewardWithTime> GetAllRewardWithTime();
    List<DataRewardWithTime> LoadAllDataRewardWithTime();

    //shell
    List<ModelInfoRewardInShell> GetAllInfoByTypeOpeningShell(eTypeOpeningShell typeOpeningShell);
    ModelInfoRewardInShell GetModelInfoRewardInShellForNumberLevel(int numberLevel, int numberTry);
}
