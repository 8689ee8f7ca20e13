/*
 * Forwards every call unchanged to one SQLiteTaskStrategy kept in a static field, so every caller
 * of these methods shares that one instance.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// Static facade over the stored task completion.
/// </summary>
public static class TaskRequest
{
	/// <summary>
	/// Created when the class is first used; replacing this one field changes what backs every
	/// method here.
	/// </summary>
	static ITaskStrategy strategy = new SQLiteTaskStrategy();

	public static List<ModelTask> GetAllTask(string nameLocation)
	{
		return strategy.GetAllTask(nameLocation);
	}

	public static void SetTask(ModelTask modelTask)
	{
		strategy.SetTask(modelTask);
	}

	public static void UpdateTaks(ModelTask modelTask)
	{
		strategy.UpdateTaks(modelTask);
	}

	public static void UpdateTaksFromEditor(string nameTask, bool complatek)
	{
		strategy.UpdateTaksFromEditor(nameTask, complatek);
	}

	public static void ResetAllTask()
	{
		strategy.ResetAllTask();
	}

	public static List<ModelTask> GetAllComplateTask()
	{
		return strategy.GetAllComplateTask();
	}

	public static bool IsTaskCompleted(string taskName)
	{
		return strategy.IsTaskCompleted(taskName);
	}
}
