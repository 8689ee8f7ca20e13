/*
 * Task storage: list a location's tasks or all completed ones, add or update a task, set
 * completion by name, reset all, or check whether one is completed.
 */
using System.Collections.Generic;
using Model;

public interface ITaskStrategy
{
    List<ModelTask> GetAllTask(string nameLocation);

    void SetTask(ModelTask modelTask);
    void UpdateTaks(ModelTask modelTask);
    void UpdateTaksFromEditor(string nameTask, bool complatek);
    void ResetAllTask();

    List<ModelTask> GetAllComplateTask();

    bool IsTaskCompleted(string taskName);
}
