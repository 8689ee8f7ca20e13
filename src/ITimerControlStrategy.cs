/*
 * Timer persistence keyed by a string timer type: insert, update, list by type or list all, delete
 * by id or by type, and reset everything.
 */
using System.Collections.Generic;
using Model;

public interface ITimerControlStrategy
{
    void InsertNewTimer(ModelTimeControl modelLifeControl);
    void UpdateTimer(ModelTimeControl modelLifeControl);
    List<ModelTimeControl> GetAllTimerByType(string type_timer);

    void ResetAllTimerControl();
    void DeleteTimerWithId(int id);

    void DeleteAllTimerByType(string type_timer);

    List<ModelTimeControl> GetAllTimer();
}
