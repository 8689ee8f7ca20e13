using System.Collections;
using System.Collections.Generic;
using LoadTaskStrategy;
using Model;
using NodeInspector.DialogueNodes;
using UnityEngine;

/// <summary>
/// The tasks of the active location (a component of the location manager): loads their graph and
/// the background tasks, joins them to the stored task rows, shows the tasks whose predecessors are
/// done and, when a task finishes, the tasks it opens.
/// </summary>
public class TaskManager : MonoBehaviour
{
	public static TaskManager Instance { get; private set; }

	private readonly ILoadTaskStrategy m_LoadTaskStrategy = new LoadTaskWithAssetBundle();
	private TaskSequence m_Tasks;
	private TaskNodeBase m_ActiveTask;
	private bool m_WasShown;
	private readonly List<string> m_NewTasks = new List<string>();

	/// <summary>
	/// The task or background task whose story plays now, or null.
	/// </summary>
	public TaskNodeBase GetActiveTaskNodeBase
	{
		get { return m_ActiveTask; }
		set { m_ActiveTask = value; }
	}

	public TaskNode GetActiveTaskNode
	{
		get { return m_ActiveTask as TaskNode; }
		set { m_ActiveTask = value; }
	}

	public BackgroundTaskSequence BackgroundTaskNow { get; private set; }

	public int GetCountTask
	{
		get { return m_Tasks == null ? 0 : m_Tasks.ItemsTask.Count; }
	}

	public int GetComplateModelTask
	{
		get { return m_Tasks == null ? 0 : m_Tasks.ItemsTask.FindAll(task => task.ModelTask.complate).Count; }
	}

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	/// <summary>
	/// On each entry into the location: loads the task graphs of the active location afresh and shows
	/// the tasks that are open.
	/// </summary>
	public IEnumerator OnPushTask()
	{
		Instance = this;
		string location = GameManager.Instance.LocatioinManager.GetActiveLoc.ToString();
		m_ActiveTask = null;
		m_NewTasks.Clear();
		m_LoadTaskStrategy.UnloadTask();
		m_LoadTaskStrategy.UnloadBackgroundTask();
		m_Tasks = m_LoadTaskStrategy.LoadTask("Task_" + location) as TaskSequence;
		BackgroundTaskNow = m_LoadTaskStrategy.LoadBackgroundTask("BackgroundTask_" + location) as BackgroundTaskSequence;

		// A task window filled on an earlier entry is replaced by a fresh one.
		if (m_WasShown)
		{
			string window = LoadWindowManager.eWindowNameInLocation.TaskWindow.ToString();
			LoadWindowManager.DeleteWindowByName(window);
			LoadWindowManager.LoadWindow(LoadWindowManager.GetPathWindow(window), GameManager.Instance.LocatioinManager.GetCanvas.transform, window);
		}
		m_WasShown = true;
		UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.TaskWindow).GetViewWindow<ViewTaskWindow>().Initialize();

		if (BackgroundTaskNow != null)
		{
			BackgroundTaskNow.ItemsTask.ForEach(task => task.Init());
			BackgroundTaskNow.ItemsTask.ForEach(task => task.monoBehaviour = this);
		}

		if (m_Tasks != null)
		{
			List<ModelTask> stored = TaskRequest.GetAllTask(location);
			foreach (TaskNode task in m_Tasks.ItemsTask)
				task.Init();
			foreach (TaskNode task in m_Tasks.ItemsTask)
			{
				TaskNode node = task;
				node.monoBehaviour = this;
				node.ModelTask = stored.Find(model => model.name_task == node.NameTask);
				if (node.ModelTask == null)
				{
					node.ModelTask = new ModelTask { name_task = node.NameTask, name_location = location };
					TaskRequest.SetTask(node.ModelTask);
				}
				node.complate = node.ModelTask.complate;
				node.onFinishTask = isSkipped => OnFinishTask(node, isSkipped);
			}
			foreach (TaskNode task in m_Tasks.ItemsTask)
				if (task.CheckShowTask())
					task.ShowTask();
		}

		if (ViewProgressBarrOnLocation.Instance != null)
			ViewProgressBarrOnLocation.Instance.UpdateProgress(false);

		yield return null;
	}

	/// <summary>
	/// A finished task opens the tasks it links to once all their predecessors are done.
	/// </summary>
	private void OnFinishTask(TaskNode task, bool isSkipped)
	{
		task.complate = true;
		foreach (TaskNode next in task.NextTask)
		{
			if (next != null && next.CheckShowTask())
			{
				m_NewTasks.Add(next.NameTask);
				next.ShowTask(isSkipped);
			}
		}
	}

	/// <summary>
	/// Adds a task the player starts to the task window (and with it to the task panel).
	/// </summary>
	public void ShowInTaskWindow(TaskNode task)
	{
		UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.TaskWindow)
			.GetViewWindow<ViewTaskWindow>().GetViewTaskGrid.CreateViewCellTaskGreed(task);
	}

	/// <summary>
	/// Plays the story of a task that starts by itself.
	/// </summary>
	public void RunTask(TaskNode task, DialogueSequence action)
	{
		GetActiveTaskNode = task;
		ActionManager.Instance.LoadAction(action);
		ActionManager.Instance.StartAction();
	}

	/// <summary>
	/// Announces, with the new-task popup, the tasks that a finished task has just opened and that now
	/// have a cell.
	/// </summary>
	public void GetNotifiTaskFromName(List<ViewCellTaskGreed> cells)
	{
		foreach (ViewCellTaskGreed cell in cells)
		{
			if (!m_NewTasks.Remove(cell.GetNameTask))
				continue;
			TaskNode task = m_Tasks.ItemsTask.Find(item => item.NameTask == cell.GetNameTask);
			VewPopupWindowNewTask popup = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.PopupWindowNewTask).GetViewWindow<VewPopupWindowNewTask>();
			popup.SetSpriteTask = cell.GetIconTask;
			popup.GetLabelTask.SetTextAndWrap(Localization.GetLocalizationStrign(task.NotificationKey), false, Localization.IsIranStore());
			UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.PopupWindowNewTask);
		}
	}

	/// <summary>
	/// The lowest episode that still has a task to do, or the last episode when all are done.
	/// </summary>
	public int GetCurrentEpisode()
	{
		int current = 0, last = 0;
		if (m_Tasks != null)
		{
			foreach (TaskNode task in m_Tasks.ItemsTask)
			{
				last = System.Math.Max(last, task.Episode);
				if (!task.ModelTask.complate && task.Episode > 0 && (current == 0 || task.Episode < current))
					current = task.Episode;
			}
		}
		return current == 0 ? last : current;
	}

	public int GetCompletedEpisodTasks(int episode)
	{
		return m_Tasks == null ? 0 : m_Tasks.ItemsTask.FindAll(task => task.Episode == episode && task.ModelTask.complate).Count;
	}

	public int GetCountEpisodTasks(int episode)
	{
		return m_Tasks == null ? 0 : m_Tasks.ItemsTask.FindAll(task => task.Episode == episode).Count;
	}
}
