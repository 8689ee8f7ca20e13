/*
 * Static facade for timer records. It passes each call to the strategy held in a public static
 * field, which starts as the SQLite implementation. Overloads that take eTimerControlType convert
 * it with ToString, so timers are stored and looked up by the enum member name.
 */
using System.Collections.Generic;
using Model;

public class TimerControlStrategy
{
    /// <summary>
    /// Public and assignable, so any code can replace the implementation for every later call.
    /// </summary>
    public static ITimerControlStrategy strategy = new TimerControlSQLLiteRequest();

    public static void InsertNewTimer(ModelTimeControl modelLifeControl)
    {
        strategy.InsertNewTimer(modelLifeControl);
    }
    
    /// <summary>
    /// Forwards to UpdateTimer, which matches the row by the model's Id.
    /// </summary>
    public static void UpdateTimerLife(ModelTimeControl modelLifeControl)
    {
        strategy.UpdateTimer(modelLifeControl);
    }

    public static List<ModelTimeControl> GetAllTimeByType(eTimerControlType type_timer)
    {
        return strategy.GetAllTimerByType(type_timer.ToString());
    }
    
    public static List<ModelTimeControl> GetAllTimeByType(string type_timer)
    {
        return strategy.GetAllTimerByType(type_timer);
    }
    
    public static void DeleteTimerWithId(int id)
    {
        strategy.DeleteTimerWithId(id);
    }
    
    public static void DeleteAllTimerByType(eTimerControlType type_timer)
    {
        strategy.DeleteAllTimerByType(type_timer.ToString());
    }

    public static void DeleteAllTimerByType(string type_timer)
    {
        strategy.DeleteAllTimerByType(type_timer);
    }
    
    public static void ResetAllTimerControl()
    {
        strategy.ResetAllTimerControl();
    }

    public static List<ModelTimeControl> GetAllTimer()
    {
        return strategy.GetAllTimer();
    }
}
