/*
 * Keeps an in-memory queue of pending background actions and, when a location loads or the app
 * resumes, plays at most one of them by showing the matching item of the task manager's current
 * background task. Match3LevelWin is throttled by a per-type counter kept through
 * PlayerPrefsRequest: scheduling checks the counter, and playing advances it.
 * GetActionNumberForExecution is a separate helper. It draws a random number from an allowed list
 * and avoids repeats through a stored comma-separated history.
 */
using System.Collections.Generic;
using NodeInspector.DialogueNodes;
using UnityEngine;

public static class BackgroundActionsManager 
{
	public enum BackgroundActionsType
	{
		none,
		Match3LevelWin,
		PlayerReturnToGame
	}
	
	/// <summary>
	/// Pending actions. Schedule never adds a type that is already present, so each type appears at
	/// most once, and the Start methods remove each type they check.
	/// </summary>
	static List<BackgroundActionsType> actionsInQueue;

	static BackgroundActionsManager()
	{
		actionsInQueue = new List<BackgroundActionsType>();
	}

	/// <summary>
	/// Поставить действие в очередь на проигрывание. (Запустится при тригере)
	/// </summary>
	/// <param name="actionType">Действие для воспроизведения</param>
	public static void ScheduleBackgroundActionToPlay(BackgroundActionsType actionType)
	{
		if (!actionsInQueue.Contains(actionType))
		{
			bool punchToQueue = true;

			switch (actionType)
			{
				case BackgroundActionsType.Match3LevelWin:
					// Match3LevelWin is queued only when the stored counter is a multiple of
					// three; otherwise the counter is raised and nothing is queued. With the
					// counter at 1 after a played win, the next two schedules raise it to 2 and
					// then 3 without queuing, and the schedule after that queues it.
					if (PlayerPrefsRequest.GetInt("Header_NumberOfExecution_BackgroundAction_" + actionType) % 3 != 0)
					{
						punchToQueue = false;
						PlayerPrefsRequest.SetString("Header_NumberOfExecution_BackgroundAction_" + actionType
							, (PlayerPrefsRequest.GetInt("Header_NumberOfExecution_BackgroundAction_" + actionType) + 1).ToString());
					}
					break;
				default:
					break;
			}

			if (punchToQueue) 
			{
				actionsInQueue.Add(actionType);
			}
		}
	}

	/// <summary>
	/// Запустить действие на загрузке локации(будет проигрываться после задании на локации)
	/// </summary>
	public static void StartActionOnLoadLocation(bool play = true)
	{
		BackgroundActionsType actionType = BackgroundActionsType.none;

		// Call order sets priority. A queued Match3LevelWin wins, and PlayerReturnToGame is still
		// removed from the queue, so at most one action plays per location load.
		GetActionTypeFromQueue(BackgroundActionsType.Match3LevelWin, ref actionType);
		GetActionTypeFromQueue(BackgroundActionsType.PlayerReturnToGame, ref actionType);

		// With play false the chosen action is dropped from the queue without being played, and
		// the win counter is not advanced.
		if (play) 
		{
			if (actionType != BackgroundActionsType.none) 
			{
				PlayBackgroundAction(actionType);
			}

			switch (actionType) 
			{
			case BackgroundActionsType.Match3LevelWin:
				{
					// Advancing the counter after a played win (for example from 0 to 1) leaves it
					// off a multiple of three, which starts the skip cycle in
					// ScheduleBackgroundActionToPlay.
					var executed = PlayerPrefsRequest.GetInt("Header_NumberOfExecution_BackgroundAction_" + actionType);
					PlayerPrefsRequest.SetString("Header_NumberOfExecution_BackgroundAction_" + actionType, (executed + 1).ToString());
				}
				break;
			}
		} 
		else 
		{
		}
	}

	/// <summary>
	/// Запустить действие на разпаузе игры(при открытии аппликации с сворачивания)
	/// </summary>
	public static void StartActionOnApplicationUnpause(bool play = true)
	{
		BackgroundActionsType actionType = BackgroundActionsType.none;

		// Only PlayerReturnToGame is consumed on unpause; a queued Match3LevelWin stays for the
		// next location load.
		GetActionTypeFromQueue(BackgroundActionsType.PlayerReturnToGame, ref actionType);
	
		if (play && actionType != BackgroundActionsType.none) 
		{
			PlayBackgroundAction(actionType);
		}
	}

	/// <summary>
	/// Saves actionType only if nothing was picked yet and it is queued, then removes it from the
	/// queue in every case.
	/// </summary>
	static void GetActionTypeFromQueue(BackgroundActionsType actionType, ref BackgroundActionsType actionTypeToSave)
	{
		if (actionTypeToSave == BackgroundActionsType.none && actionsInQueue.Contains(actionType))
		{	
			actionTypeToSave = actionType;
		}
		
		actionsInQueue.Remove(actionType);
	}

	/// <summary>
	/// Returns a random entry of allowedAction that is not yet in the stored history; once every
	/// entry is used, it picks from the full list and restarts the history. With allowed [1,2,3]
	/// and history "1,3", only 2 is left, so 2 is returned and "1,3,2" is saved; the next call
	/// finds none left, picks, say, 3 and saves "3".
	/// </summary>
	public static int GetActionNumberForExecution(BackgroundActionsType actionsType, List<int> allowedAction)
	{
		int result = -1;

		var executedListString = PlayerPrefsRequest.GetString("Header_ListOExecuted_BackgroundAction_" + actionsType);

		List<string> executedIntList = new List<string>();
		
		if (executedListString != string.Empty)
		{
			executedIntList.AddRange(executedListString.Split(','));
		}

		List<int> unused = new List<int>();
		unused.AddRange(allowedAction);

		foreach (var i in executedIntList)
		{
			// Each stored entry removes one matching allowed value, compared as text, so a value
			// listed twice in allowedAction needs two history entries before it is spent.
			var indexForDelete = unused.FindIndex(item => item.ToString() == i);

			if (indexForDelete != -1)
			{
				unused.RemoveAt(indexForDelete);
			}
		}

		if (unused.Count > 0) 
		{
			var index = Random.Range (0, unused.Count);
			result = unused [index];
		} 
		else 
		{
			var index = Random.Range (0, allowedAction.Count);
			result = allowedAction[index];

			executedIntList = new List<string>();
		}

		executedIntList.Add(result.ToString());

		string save = string.Empty;

		foreach (var v in executedIntList)
		{
			save += v + ",";
		}

		// The history always holds at least the new result, so save always ends with one trailing
		// comma to trim.
		save = save.Remove(save.Length - 1);
	
		PlayerPrefsRequest.SetString("Header_ListOExecuted_BackgroundAction_" + actionsType , save);
		
		return result;
	}

	/// <summary>
	/// Finds the item in the current background task whose actionsType matches, casting every item
	/// to BackgroundTask, and shows it; each missing link is logged as an error instead of
	/// throwing.
	/// </summary>
	static void PlayBackgroundAction(BackgroundActionsType actionType)
	{
		if (TaskManager.Instance != null) 
		{
			var currentBackgroundTask = TaskManager.Instance.BackgroundTaskNow;
			
			if (currentBackgroundTask != null)
			{
				var task = currentBackgroundTask.ItemsTask.Find(item => ((BackgroundTask)item).actionsType == actionType);

				if (

					task != null)
				{
					task.ShowTask();
				}
				else
				{
					Debug.LogError("[BackgroundActionsManager:PlayBackgroundAction]: No task with actionType " + actionType);
				}
			}
			else
			{
				Debug.LogError("[BackgroundActionsManager:PlayBackgroundAction]: TaskManager.Instance.BackgroundTaskNow is null");
			}
		}
		else
		{
			Debug.LogError("[BackgroundActionsManager:PlayBackgroundAction]: TaskManager.Instance is null");
		}
	}

}
