/*
 * Tracks one timed game event of a given GameEventType. Its active flag and progress counter live
 * in player prefs, and its run period and gap period live as stored timers. TryStartEvent starts a
 * run only when the event is inactive and no gap timer is running; starting writes both timers and
 * loads the finish time into memory. GameEventManager polls Update every frame, and once the
 * finish time passes the event runs its type-specific end effects, deletes its run timer, closes
 * its dialog, clears the flag and broadcasts the stop through the manager.
 */
using System;
using Model;
using UnityEngine;

[Serializable]
public class GameEvent
{
    /// <summary>
    /// Both prefixes get the event type name appended by the two key helpers below, so every
    /// GameEventType keeps its own active flag and progress value.
    /// </summary>
    static readonly string PLAYER_PREFS_CURRENT_GAME_EVENT_ACTIVE = "Player_Prefs_Game_Event_Active";
    static readonly string PLAYER_PREFS_CURRENT_GAME_EVENT_CONDITION = "Player_Prefs_Game_Event_Condition";

    /// <summary>
    /// Finish time of the current run, loaded by CheckGameEventTimer; IsTimerEnable and
    /// GetTimerText compare it with local DateTime.Now, and the comparison is strict, so the run
    /// counts as finished from this instant on.
    /// </summary>
    DateTime m_FinishDataTimeEvent;

    /// <summary>
    /// True only while the run timer is still counting; Update skips the expiry check when false,
    /// so a stopped event does no per-frame work.
    /// </summary>
    bool m_NeedUpdateTimer;

    public GameEvent(GameEventType type)
    {
        GameEventType = type;
        // Picks up a run stored in an earlier session; with no stored timer the event is stopped
        // at once. GameEventManager builds these in Awake after setting its instance, so the
        // Instance calls inside StopGameEvent reach that manager instead of loading a new one.
        CheckGameEventTimer();
    }

    public GameEventType GameEventType { get; private set; }

    string GetPlayerPrefGameEventActiveString()
    {
        return PLAYER_PREFS_CURRENT_GAME_EVENT_ACTIVE + GameEventType.ToString();
    }

    string GetPlayerPrefGameEventProgressString()
    {
        return PLAYER_PREFS_CURRENT_GAME_EVENT_CONDITION + GameEventType.ToString();
    }

    public bool IsGameEventActive()
    {
        // ActivateDeactivateGameEvent writes the flag as the string "1" or "0"; only a read of
        // exactly 1 counts as active.
        int isEventActive = PlayerPrefsRequest.GetInt(GetPlayerPrefGameEventActiveString());

        return isEventActive == 1;
    }

    public int GameEventProgress
    {
        get
        {
            return PlayerPrefsRequest.GetInt(GetPlayerPrefGameEventProgressString());
        }
        private set
        {
            PlayerPrefsRequest.SetString(GetPlayerPrefGameEventProgressString(), value.ToString());
        }
    }

    void ActivateDeactivateGameEvent(bool value)
    {
        PlayerPrefsRequest.SetString(GetPlayerPrefGameEventActiveString(), value ? "1" : "0");

        // Progress reset rules: THREE_STEPS clears only on activation, so its count survives the
        // stop; MARATHON never clears here, its progress being reset when MarathonState is set to
        // PRE_MARATHON_START; KING_SHELLS and any other type clear on both start and stop.
        switch (GameEventType)
        {
            case GameEventType.THREE_STEPS:
                if (value)
                    ResetGameEventProgress();
                break;
			case GameEventType.MARATHON:
				break;
            case GameEventType.KING_SHELLS:
                ResetGameEventProgress();
                break;
            default:
                ResetGameEventProgress();
                break;
        }
    }

    /// <summary>
    /// Maps the event to the timer slot holding its run period, and the next method does the same
    /// for its gap period; an unmapped type logs an error and uses the none slot.
    /// </summary>
    eTimerControlType GetTimerControlTypeByEventType()
    {
        switch (GameEventType)
        {
            case GameEventType.KING_SHELLS:
                return eTimerControlType.time_game_event_king_shells;
            case GameEventType.THREE_STEPS:
                return eTimerControlType.time_game_event_three_steps;
			case GameEventType.MARATHON:
				return eTimerControlType.time_game_event_marathon;
			default:
                Debug.LogError("=== GameEventManager GetTimerControlTypeByEventType please add eTimerControlType for event type " + GameEventType);
                return eTimerControlType.time_game_event_none;
        }
    }

    eTimerControlType GetTimerControlDelayTypeByEventType()
    {
        switch (GameEventType)
        {
            case GameEventType.KING_SHELLS:
                return eTimerControlType.time_game_event_delay_king_shells;
            case GameEventType.THREE_STEPS:
                return eTimerControlType.time_game_event_delay_three_steps;
			case GameEventType.MARATHON:
				return eTimerControlType.time_game_event_delay_marathon;
			default:
                Debug.LogError("=== GameEventManager GetTimerControlTypeByEventType please add eTimerControlType for event type " + GameEventType);
                return eTimerControlType.time_game_event_delay_none;
        }
    }

    /// <summary>
    /// Reads the first stored run timer, or stops the event when none exists. An unparsable finish
    /// string falls back to now, which makes IsTimerEnable false, so that run ends immediately.
    /// </summary>
    public void CheckGameEventTimer()
    {
        if (TimerControlStrategy.GetAllTimeByType(GetTimerControlTypeByEventType()).Count > 0)
        {
            ModelTimeControl timeControl = TimerControlStrategy.GetAllTimeByType(GetTimerControlTypeByEventType())[0];

            DateTime startTimerData;

            if (DateTime.TryParse(timeControl.start_timer, out startTimerData))
                 startTimerData = DateTime.Parse(timeControl.start_timer);
            else
                startTimerData = DateTime.Now;

            if (DateTime.TryParse(timeControl.finish_timer, out m_FinishDataTimeEvent))
                m_FinishDataTimeEvent = DateTime.Parse(timeControl.finish_timer);
            else
                m_FinishDataTimeEvent = DateTime.Now;

			// Expiry is checked before m_NeedUpdateTimer is set, so an already expired run is
			// stopped here and Update never polls it.
			CheckFinishGameEvent();
			m_NeedUpdateTimer = IsTimerEnable();
		}
        else
            StopGameEvent();
    }

    /// <summary>
    /// End effects of a run that ran out: THREE_STEPS records that its fail dialog should be shown,
    /// and MARATHON sets MarathonState to TIME_IS_OVER, which the setter stores as
    /// PRE_MARATHON_OVER or MARATHON_TIME_IS_OVER depending on the current state.
    /// </summary>
    void SaveStoppedGameEvent()
    {
        switch (GameEventType)
        {
            case GameEventType.THREE_STEPS:
                {
                    GameEventThreeStepsManager.SaveIsNeedShowDialogGameEventThreeStepsFail(true);
                    break;
                }
            case GameEventType.MARATHON:
                {
                    GameEventManager.Instance.MarathonState = GameEventMarathonState.TIME_IS_OVER;
					break;
				}

            default:break;
        }
    }

    /// <summary>
    /// True while the gap timer still runs. An expired gap timer is deleted here, so later calls
    /// find no timer and return false.
    /// </summary>
    bool IsTimerDelayBetweenGameEventExist()
    {
        if (TimerControlStrategy.GetAllTimeByType(GetTimerControlDelayTypeByEventType()).Count > 0)
        {
            ModelTimeControl timeControl = TimerControlStrategy.GetAllTimeByType(GetTimerControlDelayTypeByEventType())[0];

            DateTime startTimerData;

            if (DateTime.TryParse(timeControl.start_timer, out startTimerData))
                startTimerData = DateTime.Parse(timeControl.start_timer);
            else
                startTimerData = DateTime.Now;

            DateTime finishTimerData;

            if (DateTime.TryParse(timeControl.finish_timer, out finishTimerData))
                finishTimerData = DateTime.Parse(timeControl.finish_timer);
            else
                finishTimerData = DateTime.Now;

            if (DateTime.Now > finishTimerData)
            {
                TimerControlStrategy.DeleteAllTimerByType(GetTimerControlDelayTypeByEventType());
                return false;
            }

            return true;
        }
        else
        {
            return false;
        }
    }

    void CheckFinishGameEvent()
    {
        if (!IsTimerEnable())
        {
            SaveStoppedGameEvent();
            StopGameEvent();
        }
    }

    bool IsTimerEnable()
    {
        if (DateTime.Now < m_FinishDataTimeEvent)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Runs the end effects before stopping, like a natural expiry; the manager's CompleteGameEvent
    /// calls the plain StopGameEvent instead and skips them.
    /// </summary>
    public void ForciblyStopGameEvent()
    {
        SaveStoppedGameEvent();
        StopGameEvent();
    }

    public void StopGameEvent()
    {
        m_NeedUpdateTimer = false;

        // Deleting the run timer makes later CheckGameEventTimer calls take the stop branch; the
        // gap timer stays, so TryStartEvent still waits it out.
        TimerControlStrategy.DeleteAllTimerByType(GetTimerControlTypeByEventType());

        // Must come before ActivateDeactivateGameEvent(false): CloseGameEventDialog acts only
        // while IsGameEventActive is still true.
        GameEventManager.Instance.CloseGameEventDialog(this);

        ActivateDeactivateGameEvent(false);

        GameEventManager.Instance.OnGameEventStartStopAction(false, GameEventType);
    }

    public void Update()
    {
		if (m_NeedUpdateTimer)
		{
			CheckFinishGameEvent();
		}
    }

    public string GetTimerText()
    {
        if (IsTimerEnable())
        {
            TimeSpan deltaTime = m_FinishDataTimeEvent - DateTime.Now;

            // Whole days fold into the hour field: 1 day 2 h 3 min 4 s remaining gives "26:03:04",
            // and 100 or more hours show three hour digits.
            return "" + string.Format("{0:00}:{1:00}:{2:00}", deltaTime.Days * 24 + deltaTime.Hours, deltaTime.Minutes, deltaTime.Seconds);
        }
        else
        {
            return "00:00:00";
        }
    }

    public bool TryStartEvent()
    {
        if (IsGameEventActive())
            return false;

        if (IsTimerDelayBetweenGameEventExist())
        {
            return false;
        }

        StartNewGameEvent();

        return true;
    }

    /// <summary>
    /// Order matters: activation resets progress, the timers are then written, and
    /// CheckGameEventTimer reads the new run timer back into m_FinishDataTimeEvent before listeners
    /// hear that the event started.
    /// </summary>
    void StartNewGameEvent()
    {
        ActivateDeactivateGameEvent(true);

        SaveDataTimeStartAndDelayGameEvent();

        CheckGameEventTimer();

        GameEventManager.Instance.OnGameEventStartStopAction(true, GameEventType);
    }

    void SaveDataTimeStartAndDelayGameEvent()
    {
        int gapBetweenGameEvent = 0;
        int durationGameEvent = 0;

        // Both values are minutes, and both timers start now, so the gap counts from the start of
        // the run: with duration 1440 and gap 4320 the run lasts 24 hours and the next may start
        // 72 hours after this start. Each delete before an insert keeps one timer per slot for the
        // [0] lookups.
        GameEventManager.Instance.GetTimeStartAndDelayGameEvent(GameEventType, ref gapBetweenGameEvent, ref durationGameEvent);

        TimerControlStrategy.DeleteAllTimerByType(GetTimerControlTypeByEventType());
        TimerControlStrategy.InsertNewTimer(new ModelTimeControl
        {
            type_time = GetTimerControlTypeByEventType().ToString(),
            start_timer = DateTime.Now.ToString(),
            finish_timer = (DateTime.Now + TimeSpan.FromMinutes(durationGameEvent)).ToString(),
            complete = false
        });

        TimerControlStrategy.DeleteAllTimerByType(GetTimerControlDelayTypeByEventType());
        TimerControlStrategy.InsertNewTimer(new ModelTimeControl
        {
            type_time = GetTimerControlDelayTypeByEventType().ToString(),
            start_timer = DateTime.Now.ToString(),
            finish_timer = (DateTime.Now + TimeSpan.FromMinutes(gapBetweenGameEvent)).ToString(),
            complete = false
        });
    }

    /// <summary>
    /// KING_SHELLS progress goes through here and counts only while active; the overloads below add
    /// to the counter without checking the flag.
    /// </summary>
    public void UpdateProgress()
    {
        if (IsGameEventActive())
        {
            GameEventProgress = GameEventProgress + 1;
        }
    }

    public void UpdateProgressWithoutCheckGameEventActive()
    {
        GameEventProgress = GameEventProgress + 1;
    }

    public void UpdateProgressWithoutCheckGameEventActive(int count)
    {
        GameEventProgress = GameEventProgress + count;
    }

    public void ResetGameEventProgress()
    {
        GameEventProgress = 0;
    }
}
