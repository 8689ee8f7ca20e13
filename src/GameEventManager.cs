/*
 * Runs as one persistent Unity object that owns a GameEvent for every GameEventType except NONE,
 * polls each event every frame and decides which may start. Schedules come from
 * m_ServerGameEventDataList, rebuilt on Awake and on each resume from pause, and a start also
 * needs the player's level to reach a per-type minimum. Completed levels feed progress into the
 * events, and reward and condition tables are looked up per type and phase to report when a phase
 * target is reached. The marathon part keeps its state, group id and cup in player prefs,
 * announces state changes through OnChangeMarathonState and measures tournament time against a
 * server clock offset.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Model;

public class GameEventManager : MonoBehaviour
{
    private static GameEventManager m_Instance;
    /// <summary>
    /// Lazily loads the manager prefab from Resources when no instance exists; Awake runs during
    /// Instantiate and registers the instance, and DontDestroyOnLoad keeps the object across scene
    /// loads.
    /// </summary>
    public static GameEventManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject go = Instantiate(Resources.Load("Managers/GameEventManager")) as GameObject;
                go.name = "GameEventManager";
                m_Instance = go.GetComponent<GameEventManager>();
            }
            return m_Instance;
        }
        private set
        {
            m_Instance = value;
        }
    }

    /// <summary>
    /// Raised through OnGameEventStartStopAction with true on start or false on stop, together with
    /// the event type.
    /// </summary>
    public System.Action<bool, GameEventType> OnGameEventStartStop;
    public System.Action OnChangeMarathonState;

    /// <summary>
    /// Minimum current_level per event type; IsCanStartFromLevelNumber compares with &gt;=, so
    /// level 20 already qualifies for KING_SHELLS.
    /// </summary>
    static readonly int MIN_M3_LEVEL_PROGRESS_FOR_GAME_EVENT_KING_SHELL = 20;
    static readonly int MIN_M3_LEVEL_PROGRESS_FOR_GAME_EVENT_THREE_STEPS = 30;
    static readonly int MIN_M3_LEVEL_PROGRESS_FOR_GAME_EVENT_MARATHON = 40;
    public static readonly int GAME_EVENT_PRE_MARATHON_CONDITION = 10;
    public static readonly float MARATHON_MIN_TIME_KOEF_FOR_START_EVENT = 0.05f;// берем 5% от времени марафона
    /// <summary>
    /// Seconds between tournament refreshes, compared with Time.deltaTime summed in
    /// CheckUpdateTounamentServer, so 600 means ten minutes.
    /// </summary>
    public static readonly int DELAY_FOR_CHECK_TOURNAMETS_FROM_SERVER = 600;

    /// <summary>
    /// Entries in the schedule and tournament lists count only when their state equals this value.
    /// </summary>
    private const string SERVER_GAME_EVENT_ACTIVE = "ACTIVE";
    private const string PLAYER_PREFS_MARAFON_GROUP_ID = "Marathon_Group_Id";
    private const string PLAYER_PREFS_CHECK_IS_PAYING_USER = "Is_Paying_User";
    private const string PLAYER_PREFS_MARAFON_STATE = "Marathon_State";
    private const string PLAYER_PREFS_MARAFON_PARTICIPIANT_ID = "Marathon_Participiant_Id";
    private const string PLAYER_PREFS_MARAFON_CUP = "Marathon_Cup";
    /// <summary>
    /// Phase whose rewards GetAllPrizeList falls back to when the requested phase has none.
    /// </summary>
    private const int GAME_EVENT_DEFAULT_PRIZE_PHASE = 1;

    private UnityEngine.Coroutine m_ServerGameEventCoroutine;
    private UnityEngine.Coroutine m_IsPayingUserCoroutine;
    private List<GameEventManagerData> m_ServerGameEventDataList;
    private List<GameEvent> m_GameEventList;
    private UnityEngine.Coroutine m_ServerTournnamentsCoroutine;
    private List<TournnamentsManagerData> m_ServerTournamentsDataList;
    private UnityEngine.Coroutine m_AddUserToTournamentRoomCoroutine;
    private UnityEngine.Coroutine m_UpdateMarathonProgressCoroutine;

    private UnityEngine.Coroutine m_GetMarathonPlaceCoroutine;

    /// <summary>
    /// m_ServerTime holds seconds since the Unix epoch, with -1 meaning no server time is known;
    /// m_StartServerDateTimeUTC is the local UTC moment used to advance it.
    /// </summary>
    private const double DEFAULT_SERVER_TIME_VALUE = -1;
    private double m_ServerTime = DEFAULT_SERVER_TIME_VALUE;
    private System.DateTime m_StartServerDateTimeUTC;

    /// <summary>
    /// Stored as a string and read as an int; PRE_MARATHON_START writes -1, and any value of 0 or
    /// more counts as being in a room.
    /// </summary>
    public int MarathonGroupId
    {
        get
        {
            return PlayerPrefsRequest.GetInt(PLAYER_PREFS_MARAFON_GROUP_ID);
        }
        private set
        {
            PlayerPrefsRequest.SetString(PLAYER_PREFS_MARAFON_GROUP_ID, value.ToString());
        }
    }

    public int MarathonPlace { get; private set; }

    public bool IsUserInMarathonRoom()
    {
        return MarathonGroupId >= 0;
    }

    public static bool IsInstanceExist()
    {
        return m_Instance != null;
    }

    /// <summary>
    /// DontDestroyOnLoad runs before the duplicate check; a second copy then destroys its own
    /// object, leaving the first registered instance in charge.
    /// </summary>
    private void Awake()
    {
        DontDestroyOnLoad(this);

        if (m_Instance == null)
        {
            m_Instance = this;

            m_ServerGameEventDataList = null;

            if (m_GameEventList == null)
            {
                m_GameEventList = new List<GameEvent>();

                // Each constructor restores or stops its event from the stored timers.
                foreach (GameEventType eventType in Enum.GetValues(typeof(GameEventType)))
                {
                    if(eventType != GameEventType.NONE)
                    m_GameEventList.Add(new GameEvent(eventType));
                }
            }

            CheckServerGameEventData();
        }
        else if (m_Instance != this)
        {
            Destroy(gameObject);
        }
    }

    private float m_LastTimeGetTournamentFromServer = 0;
    static readonly string PLAYER_PREFS_GET_IS_PAYING_USER_FROM_SERVER = "player_prefs_is_called_paying_user_from_server_first_time";

    private void Update()
    {
        // Each event checks its own expiry here; the tournament counter then moves toward its next
        // refresh.
        for (int i = 0; i < m_GameEventList.Count; i++)
        {
            m_GameEventList[i].Update();
        }

        CheckUpdateTounamentServer();
    }

    /// <summary>
    /// Only resuming acts: it rebuilds the schedule list and resets server time and tournament
    /// data, as Awake does.
    /// </summary>
    public void OnApplicationPause(bool paused)
    {
        if (paused)
        {
        }
        else //when the user resumes the game
        {
            CheckServerGameEventData();
        }
    }

    private void CheckServerGameEventData()
    {
        // MarathonPlace and the tournament list are cleared and server time goes back to unknown,
        // so IsCanStartTournamentByTime returns false until a server time is set.
        MarathonPlace = 0;
        TryGetServerTime();
        m_ServerTournamentsDataList = null;

        CheckServerGameEvent();
        CheckIsPayingUser();
    }

    private void CheckIsPayingUser()
    {
        // At level 1 or below with the from-server flag unset, the flag is only marked as set;
        // otherwise, while both the paying flag and the from-server flag are unset, any running
        // paying-user coroutine is stopped.
        if (PlayerPrefs.GetInt(PLAYER_PREFS_GET_IS_PAYING_USER_FROM_SERVER) == 0 && Profile.GetProfileModel.current_level <= 1)
        {
            PlayerPrefs.SetInt(PLAYER_PREFS_GET_IS_PAYING_USER_FROM_SERVER, 1);
        }
        else if (PlayerPrefsRequest.GetBool(PLAYER_PREFS_CHECK_IS_PAYING_USER) == false && PlayerPrefs.GetInt(PLAYER_PREFS_GET_IS_PAYING_USER_FROM_SERVER) == 0)
        {
            StopIsPayingUserCoroutine();
        }
    }

    private void StopIsPayingUserCoroutine()
    {
        if (m_IsPayingUserCoroutine != null)
        {
            StopCoroutine(m_IsPayingUserCoroutine);
        }
        m_IsPayingUserCoroutine = null;
    }

    /// <summary>
    /// Returns false before the schedule list exists. All events refresh their timers first, so
    /// expired runs are stopped before a start is tried. A start needs an entry that is ACTIVE,
    /// names a defined GameEventType equal to the requested type and passes the level gate.
    /// THREE_STEPS also needs a three-steps level to exist. The first entry whose TryStartEvent
    /// succeeds returns true.
    /// </summary>
    public bool CanStartNewGameEvent(GameEventType type)
    {
        if (m_ServerGameEventDataList == null)
        {
            return false;
        }

        for (int k = 0; k < m_GameEventList.Count; k++)
        {
            m_GameEventList[k].CheckGameEventTimer();
        }

        for (int i = 0; i < m_ServerGameEventDataList.Count; i++)
        {
            if (m_ServerGameEventDataList[i].state == SERVER_GAME_EVENT_ACTIVE && Enum.IsDefined(typeof(GameEventType), m_ServerGameEventDataList[i].name) &&
                type.ToString() == m_ServerGameEventDataList[i].name && IsCanStartFromLevelNumber((GameEventType)Enum.Parse(typeof(GameEventType), m_ServerGameEventDataList[i].name)))
            {
                GameEvent gameEvent = GetGameEventByType((GameEventType)Enum.Parse(typeof(GameEventType), m_ServerGameEventDataList[i].name));
                if (gameEvent != null)
                {
                    if(gameEvent.GameEventType == GameEventType.THREE_STEPS)
                    {
                        if (!LevelDescription.Instance.IsLevelGameEventThreeStepsExist())
                        {
                            return false;
                        }
                    }

                    if (gameEvent.TryStartEvent())
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    private bool IsCanStartFromLevelNumber(GameEventType gameEventType)
    {
        // Loading first makes IsLevelExist look at the current player's level. Example: at level
        // 35 KING_SHELLS and THREE_STEPS pass, MARATHON does not. THREE_STEPS skips the
        // IsLevelExist check, and other types use the KING_SHELLS threshold.
        LevelDescription.Instance.LoadLevel(false);// нужно для проверки конкретно персонального уровня текущего юзера
        switch (gameEventType)
        {
            case GameEventType.KING_SHELLS:
                return (Profile.GetProfileModel.current_level >= MIN_M3_LEVEL_PROGRESS_FOR_GAME_EVENT_KING_SHELL && LevelDescription.Instance.IsLevelExist());
            case GameEventType.THREE_STEPS:
                return (Profile.GetProfileModel.current_level >= MIN_M3_LEVEL_PROGRESS_FOR_GAME_EVENT_THREE_STEPS);
            case GameEventType.MARATHON:
                return (Profile.GetProfileModel.current_level >= MIN_M3_LEVEL_PROGRESS_FOR_GAME_EVENT_MARATHON && LevelDescription.Instance.IsLevelExist());
            default:
                return (Profile.GetProfileModel.current_level >= MIN_M3_LEVEL_PROGRESS_FOR_GAME_EVENT_KING_SHELL && LevelDescription.Instance.IsLevelExist());
        }
    }

    private GameEvent GetGameEventByType(GameEventType type)
    {
        for (int i = 0; i < m_GameEventList.Count; i++)
        {
            if (m_GameEventList[i].GameEventType == type)
            {
                return m_GameEventList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Constructor order is state, name, gap, duration, in minutes: THREE_STEPS gets a 6 day gap
    /// and a 1 day run, KING_SHELLS a 3 day gap and a 1 day run. No MARATHON entry is added, so
    /// CanStartNewGameEvent never starts it and GetTimeStartAndDelayGameEvent leaves its values as
    /// passed.
    /// </summary>
    public void CheckServerGameEvent()
    {
        m_ServerGameEventDataList = new List<GameEventManagerData>();
        m_ServerGameEventDataList.Add(new GameEventManagerData(SERVER_GAME_EVENT_ACTIVE, GameEventType.THREE_STEPS.ToString(), "8640", "1440"));
        m_ServerGameEventDataList.Add(new GameEventManagerData(SERVER_GAME_EVENT_ACTIVE, GameEventType.KING_SHELLS.ToString(), "4320", "1440"));
    }

    private void CheckServerTournnaments()
    {
        m_LastTimeGetTournamentFromServer = 0;
        TryAddUserToMarathonRoom();
    }

    private void CheckUpdateTounamentServer()
    {
        m_LastTimeGetTournamentFromServer += Time.deltaTime;
        // The counter resets even when the marathon is active and no refresh happens, so the next
        // attempt comes another full 600 seconds later.
        if (m_LastTimeGetTournamentFromServer >= DELAY_FOR_CHECK_TOURNAMETS_FROM_SERVER)
        {
            m_LastTimeGetTournamentFromServer = 0;

            if (!GetGameEvent(GameEventType.MARATHON).IsGameEventActive())
            {
                m_ServerTournamentsDataList = null;
                CheckServerTournnaments();
            }
        }
    }

    private void SelectActiveAndSortTournamentsDataList()
    {
        // Stepping i back after RemoveAt keeps the loop from skipping the entry that slides into
        // the freed index. The sort that follows puts later start times first, and a pair with an
        // unparsable start returns 1.
        for (int i = 0; i < m_ServerTournamentsDataList.Count; i++)
        {
            if (m_ServerTournamentsDataList[i].state != SERVER_GAME_EVENT_ACTIVE)
            {
                m_ServerTournamentsDataList.RemoveAt(i);
                i--;
            }
        }

        if (m_ServerTournamentsDataList.Count > 0)
        {
            m_ServerTournamentsDataList.Sort(
           delegate (TournnamentsManagerData data_1, TournnamentsManagerData data_2)
           {
               if (System.DateTime.TryParse(data_1.start, out System.DateTime dataTimeToStart_1) &&
                   System.DateTime.TryParse(data_2.start, out System.DateTime dataTimeToStart_2))
               {
                   if (dataTimeToStart_1 > dataTimeToStart_2)
                   {
                       return -1;
                   }
                   else
                   {
                       return 1;
                   }
               }
               else
               {
                   return 1;
               }
           }
           );
        }
    }

    private void OnDestroy()
    {
        StopServerTimeCoroutine();

        StopSeverGameEventCoroutine();
        StopServerTournnamentsCoroutine();

        // Only the registered instance clears the static reference, so a destroyed duplicate does
        // not unregister the live manager.
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    private void StopSeverGameEventCoroutine()
    {
        if (m_ServerGameEventCoroutine != null)
        {
            StopCoroutine(m_ServerGameEventCoroutine);
        }
        m_ServerGameEventCoroutine = null;
    }

    private void StopServerTournnamentsCoroutine()
    {
        if (m_ServerTournnamentsCoroutine != null)
        {
            StopCoroutine(m_ServerTournnamentsCoroutine);
        }
        m_ServerTournnamentsCoroutine = null;
    }

    /// <summary>
    /// Reads the matching entry's gap and duration as minutes. An unparsable value becomes 0 and is
    /// logged; with no matching entry the caller's values stay as passed, and if several entries
    /// match the last one wins.
    /// </summary>
    public void GetTimeStartAndDelayGameEvent(GameEventType type, ref int gap, ref int duration)
    {
        for (int i = 0; i < m_ServerGameEventDataList.Count; i++)
        {
            if (m_ServerGameEventDataList[i].name == type.ToString())
            {
                if (!int.TryParse(m_ServerGameEventDataList[i].gap, out gap))
                {
                    gap = 0;
                    Debug.LogError("=== GameEventManager wrong time gape :" + m_ServerGameEventDataList[i].gap + " , in GameEventType : " + m_ServerGameEventDataList[i].name);
                }

                if (!int.TryParse(m_ServerGameEventDataList[i].duration, out duration))
                {
                    duration = 0;
                    Debug.LogError("=== GameEventManager wrong time duration :" + m_ServerGameEventDataList[i].duration + " , in GameEventType : " + m_ServerGameEventDataList[i].name);
                }
            }
        }
    }

    public void OnGameEventStartStopAction(bool value, GameEventType type)
    {
        if (OnGameEventStartStop != null)
        {
            OnGameEventStartStop(value, type);
        }
    }

    /// <summary>
    /// Returns the first reward list for the type, or a new empty list when no type matches.
    /// </summary>
    private List<ModelRewardGameEvent> GetAllPrizeByGameEventType(GameEventType type)
    {
        List<ModelInfoRewardGameEvent> allInfoList = RequestGameEvent.GetAllInfoAboutGameEventReward();

        for (int i = 0; i < allInfoList.Count; i++)
        {
            if (allInfoList[i].type_game_event == type)
            {
                return allInfoList[i].modelRewardsGameEventList;
            }
        }
        return new List<ModelRewardGameEvent>();
    }

    public void CompleteGameEvent(GameEventType type)
    {
        GetGameEventByType(type).StopGameEvent();
    }

    public GameEvent GetGameEvent(GameEventType type)
    {
        return GetGameEventByType(type);
    }

    /// <summary>
    /// Example: asking for phase 3 when rewards exist only for phases 1 and 2 returns the phase 1
    /// rewards; with no phase 1 rewards either, the list is empty.
    /// </summary>
    public List<ModelRewardGameEvent> GetAllPrizeList(GameEventType type, int phase)
    {
        List<ModelRewardGameEvent> allRewards = GetAllPrizeByGameEventType(type);

        List<ModelRewardGameEvent> allRewardsByPhase = new List<ModelRewardGameEvent>();

        for (int i = 0; i < allRewards.Count; i++)
        {
            if (allRewards[i].phase == phase)
            {
                allRewardsByPhase.Add(allRewards[i]);
            }
        }
        if (allRewardsByPhase.Count == 0)
        {
            for (int i = 0; i < allRewards.Count; i++)
            {
                if (allRewards[i].phase == GAME_EVENT_DEFAULT_PRIZE_PHASE)
                {
                    allRewardsByPhase.Add(allRewards[i]);
                }
            }
        }

        return allRewardsByPhase;
    }

    private List<ModelGameEventCondition> GetAllGameEventConditionByType(GameEventType type)
    {
        List<ModelInfoGameEventCondition> allInfoList = RequestGameEventCondition.GetAllInfoAboutGameEventCondition();

        for (int i = 0; i < allInfoList.Count; i++)
        {
            if (allInfoList[i].type_game_event == type)
            {
                return allInfoList[i].modelGameEventConditionList;
            }
        }
        return new List<ModelGameEventCondition>();
    }

    /// <summary>
    /// Returns the target of the first entry for that phase, or 1 when the phase has no entry.
    /// </summary>
    public int GetGameEventNeedCondition(GameEventType type, int phase)
    {
        List<ModelGameEventCondition> GameEventConditionList = GetAllGameEventConditionByType(type);
        for (int i = 0; i < GameEventConditionList.Count; i++)
        {
            if (GameEventConditionList[i].phase == phase)
            {
                return GameEventConditionList[i].condition;
            }
        }

        return 1;
    }

    public int GetGameEventCondition(GameEventType type)
    {
        return GetGameEventByType(type).GameEventProgress;
    }

    public string GetTimerText(GameEventType type)
    {
        if (GetGameEventByType(type) != null)
        {
            return GetGameEventByType(type).GetTimerText();
        }

        return "00:00:00";
    }

    /// <summary>
    /// Phases run from 1 to the number of conditions, and progress must equal a target exactly:
    /// with targets 5, 10 and 20, progress 10 returns true with phase 2, while 11 returns false. An
    /// inactive event returns false with both outputs 0.
    /// </summary>
    public bool IsGameEventConditionComplete(GameEventType type, out int phase, out int maxphase)
    {
        phase = 0;
        maxphase = 0;
        if (!GetGameEventByType(type).IsGameEventActive())
        {
            return false;
        }
        int maxFaze = GetAllGameEventConditionByType(type).Count;
        
        maxphase = maxFaze;

        for (int i = 0; i < maxFaze; i++)
        {
            if (GetGameEventByType(type).GameEventProgress == GetGameEventNeedCondition(type, i + 1))
            {
                phase = i + 1;
                return true;
            }
        }

        return false;
    }

    public bool IsGameEventActive(GameEventType type)
    {
        return GetGameEventByType(type).IsGameEventActive();
    }

    public void ShowGameEventDialog()
    {
        for (int i = 0; i < m_GameEventList.Count; i++)
        {
            ShowGameEventDialog(m_GameEventList[i]);
        }
    }

    /// <summary>
    /// Only KING_SHELLS has a dialog here; it is popped only when its pooled window object is found
    /// and the current level is not a three-steps level.
    /// </summary>
    private void ShowGameEventDialog(GameEvent gameEvent)
    {
        if (gameEvent.IsGameEventActive())
        {
            switch (gameEvent.GameEventType)
            {
                case GameEventType.KING_SHELLS:
                    {
                        ViewWindowControllerBase dialog = (ViewWindowControllerBase)UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowGameEventKingShell.ToString());
                        if (dialog != null && !LevelDescription.Instance.IsLevelGameEventThreeStep())
                        {
                            UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowGameEventKingShell.ToString());
                        }
                    }
                    break;
            }
        }
    }

    public void CloseGameEventDialog()
    {
        for (int i = 0; i < m_GameEventList.Count; i++)
        {
            CloseGameEventDialog(m_GameEventList[i]);
        }
    }

    /// <summary>
    /// GameEvent.StopGameEvent calls this while the event is still active; it uses the same guard
    /// as ShowGameEventDialog and closes the window instead of popping it.
    /// </summary>
    public void CloseGameEventDialog(GameEvent gameEvent)
    {
        if (gameEvent.IsGameEventActive())
        {
            switch (gameEvent.GameEventType)
            {
                case GameEventType.KING_SHELLS:
                    {
                        ViewWindowControllerBase dialog = (ViewWindowControllerBase)UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowGameEventKingShell.ToString());
                        if (dialog != null && !LevelDescription.Instance.IsLevelGameEventThreeStep())
                        {
                            dialog.GetViewWindow().Close();
                        }
                    }
                    break;
            }
        }
    }

    public void LevelComplete()
    {
        for (int i = 0; i < m_GameEventList.Count; i++)
        {
            LevelComplete(m_GameEventList[i]);
        }
    }

    /// <summary>
    /// KING_SHELLS counts only outside three-steps levels and, through UpdateProgress, only while
    /// active; THREE_STEPS counts only on three-steps levels, whatever its flag; MARATHON adds the
    /// match's points and then runs the server progress step.
    /// </summary>
    private void LevelComplete(GameEvent gameEvent)
    {
        switch (gameEvent.GameEventType)
        {
            case GameEventType.KING_SHELLS:
                if (!LevelDescription.Instance.IsLevelGameEventThreeStep())
                {
                    gameEvent.UpdateProgress();
                }
                break;
            case GameEventType.THREE_STEPS:
                if (LevelDescription.Instance.IsLevelGameEventThreeStep())
                {
                    gameEvent.UpdateProgressWithoutCheckGameEventActive();
                }
                break;
            case GameEventType.MARATHON:
                {
                    gameEvent.UpdateProgressWithoutCheckGameEventActive(Match3Manager.GameEventMarathonPointsCount);
                    UpdateMarathonServerProgress();
                    
                }
                break;
        }
    }

    #region Marathon control

    private void SetMarathoneState(GameEventMarathonState state)
    {
        PlayerPrefsRequest.SetString(PLAYER_PREFS_MARAFON_STATE, state.ToString());
    }

    /// <summary>
    /// Parses the stored name back into the enum; an empty or unknown string gives NONE.
    /// </summary>
    public GameEventMarathonState MarathonState
    {
        get
        {
            if (Enum.IsDefined(typeof(GameEventMarathonState), PlayerPrefsRequest.GetString(PLAYER_PREFS_MARAFON_STATE)))
            {
                return (GameEventMarathonState)Enum.Parse(typeof(GameEventMarathonState), PlayerPrefsRequest.GetString(PLAYER_PREFS_MARAFON_STATE));
            }
            return GameEventMarathonState.NONE;
        }
        set
        {
            // States without a case here, such as PRE_MARATHON_OVER, store nothing, yet
            // OnChangeMarathonState still fires below.
            switch (value)
            {
                case GameEventMarathonState.NONE:
                    Match3Manager.ResetMarathonPointsCount();
                    SetMarathoneState(value);
                    break;

                // The state is stored before TryAddUserToMarathonRoom, which returns early unless
                // MarathonState is PREPARE_START_MARATHON or START_MARATHON.
                case GameEventMarathonState.PREPARE_START_MARATHON:
                    SetMarathoneState(value);
                    TryAddUserToMarathonRoom();
                    break;
                case GameEventMarathonState.START_MARATHON:
                case GameEventMarathonState.PREPARE_CUP:
                    SetMarathoneState(value);
                    break;
                case GameEventMarathonState.PRE_MARATHON_START:
                    // Leaves the room with -1, clears the participant id and resets both the
                    // points and the event's progress before the state is stored.
                    MarathonGroupId = -1;
                    PlayerPrefsRequest.SetString(PLAYER_PREFS_MARAFON_PARTICIPIANT_ID, string.Empty);
                    Match3Manager.ResetMarathonPointsCount();
                    GetGameEvent(GameEventType.MARATHON).ResetGameEventProgress();
                    SetMarathoneState(value);
                    break;
                case GameEventMarathonState.TIME_IS_OVER:
                    // The state being left decides what is stored: ending during
                    // PRE_MARATHON_START stores PRE_MARATHON_OVER, any other state
                    // MARATHON_TIME_IS_OVER; TIME_IS_OVER itself is never stored.
                    if (MarathonState == GameEventMarathonState.PRE_MARATHON_START)
                    {
                        SetMarathoneState(GameEventMarathonState.PRE_MARATHON_OVER);
                    }
                    else
                    {
                        SetMarathoneState(GameEventMarathonState.MARATHON_TIME_IS_OVER);
                    }
                    break;
            }
            if (OnChangeMarathonState != null)
            {
                OnChangeMarathonState();
            }
        }
    }

    public static GameEventMarathonCup GetCurrentMarathonCup()
    {
        // Missing or unknown stored names default to MARATHON_CUP_STONE.
        string value = PlayerPrefsRequest.GetString(PLAYER_PREFS_MARAFON_CUP);
        if (Enum.IsDefined(typeof(GameEventMarathonCup), value))
        {
            return (GameEventMarathonCup)Enum.Parse(typeof(GameEventMarathonCup), value);
        }
        return GameEventMarathonCup.MARATHON_CUP_STONE;
    }

    public static void SaveCurrentMarathonCup(GameEventMarathonCup type)
    {
        PlayerPrefsRequest.SetString(PLAYER_PREFS_MARAFON_CUP, type.ToString());
    }

    /// <summary>
    /// Steps one enum value up. A value past the last member prints as digits, which Enum.IsDefined
    /// with a string does not match as a name, so the method falls back to MARATHON_CUP_EMERALD;
    /// GetPreviousMarathonCup works the same way downward with MARATHON_CUP_STONE.
    /// </summary>
    public static GameEventMarathonCup GetNextMarathonCup()
    {
        GameEventMarathonCup currentCup = GetCurrentMarathonCup();
        currentCup = currentCup + 1;
        if (Enum.IsDefined(typeof(GameEventMarathonCup), currentCup.ToString()))
        {
            return (GameEventMarathonCup)Enum.Parse(typeof(GameEventMarathonCup), currentCup.ToString());
        }
        return GameEventMarathonCup.MARATHON_CUP_EMERALD;
    }

    public static GameEventMarathonCup GetPreviousMarathonCup()
    {
        GameEventMarathonCup currentCup = GetCurrentMarathonCup();
        currentCup = currentCup - 1;
        if (Enum.IsDefined(typeof(GameEventMarathonCup), currentCup.ToString()))
        {
            return (GameEventMarathonCup)Enum.Parse(typeof(GameEventMarathonCup), currentCup.ToString());
        }
        return GameEventMarathonCup.MARATHON_CUP_STONE;
    }
   
    /// <summary>
    /// Acts only while the marathon is active and the user has a room; it then stops any running
    /// progress coroutine and clears its handle.
    /// </summary>
    public void UpdateMarathonServerProgress()
    {
        if (!GetGameEvent(GameEventType.MARATHON).IsGameEventActive())
        {
            return;
        }

        if (!IsUserInMarathonRoom())
        {
            return;
        }

        if (m_UpdateMarathonProgressCoroutine != null)
        {
            StopCoroutine(m_UpdateMarathonProgressCoroutine);
        }
        m_UpdateMarathonProgressCoroutine = null;
    }

    /// <summary>
    /// Returns early when already in a room, when the marathon is inactive or when the state is
    /// neither PREPARE_START_MARATHON nor START_MARATHON; otherwise stops any running join
    /// coroutine and clears its handle.
    /// </summary>
    public void TryAddUserToMarathonRoom()
    {
        if (IsUserInMarathonRoom())
        {
            return;
        }

        if (!GetGameEvent(GameEventType.MARATHON).IsGameEventActive())
        {
            return;
        }

        if (MarathonState != GameEventMarathonState.PREPARE_START_MARATHON && MarathonState != GameEventMarathonState.START_MARATHON)
        {
            return;
        }

        if (m_AddUserToTournamentRoomCoroutine != null)
        {
            StopCoroutine(m_AddUserToTournamentRoomCoroutine);
        }
        m_AddUserToTournamentRoomCoroutine = null;
    }

    private bool IsCanStartTournamentByTime(TournnamentsManagerData tournnamentsManagerData)
    {
        if (!IsServerTimerExist())
        {
            return false;
        }

        if (!System.DateTime.TryParse(tournnamentsManagerData.start, out System.DateTime dataTimeToStart))
        {
            Debug.LogError("GameEventManager cant start tournament by parse time start = " + tournnamentsManagerData.start);
            return false;
        }

        if (!System.TimeSpan.TryParse(tournnamentsManagerData.duration, out System.TimeSpan dataTimeSpanDuration))
        {
            Debug.LogError("GameEventManager cant start tournament by parse time duration = " + tournnamentsManagerData.duration);
            return false;
        }

        // Stores the whole minutes left, start plus duration minus server now, even when false is
        // then returned. The value must be positive and at least
        // MARATHON_MIN_TIME_KOEF_FOR_START_EVENT of the full duration: "1.00:00:00" parses to 1440
        // minutes, giving a 72 minute floor, so a tournament with 60 minutes left is refused.
        tournnamentsManagerData.durationForCurrentUser = (int)(dataTimeToStart + dataTimeSpanDuration - GetCurrentDataTimeFromServer()).TotalMinutes;

        if (tournnamentsManagerData.durationForCurrentUser > 0 && tournnamentsManagerData.durationForCurrentUser >= dataTimeSpanDuration.TotalMinutes * MARATHON_MIN_TIME_KOEF_FOR_START_EVENT)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns the epoch seconds into a UTC DateTime and advances it by the local UTC time passed
    /// since m_StartServerDateTimeUTC; without server time, the local UTC clock is returned.
    /// </summary>
    private System.DateTime GetCurrentDataTimeFromServer()
    {
        if (IsServerTimerExist())
        {
            System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            dateTime = dateTime.AddSeconds(m_ServerTime);
            return dateTime + (System.DateTime.UtcNow - m_StartServerDateTimeUTC);
        }

        return System.DateTime.UtcNow;
    }

    /// <summary>
    /// Exact comparison with the -1 sentinel.
    /// </summary>
    private bool IsServerTimerExist()
    {
        return m_ServerTime != DEFAULT_SERVER_TIME_VALUE;
    }

    /// <summary>
    /// Only resets to the unknown sentinel, which makes IsServerTimerExist false.
    /// </summary>
    private void TryGetServerTime()
    {
        m_ServerTime = DEFAULT_SERVER_TIME_VALUE;
    }

    private UnityEngine.Coroutine m_ServerTimeCoroutine;

    private void StopServerTimeCoroutine()
    {
        if (m_ServerTimeCoroutine != null)
        {
            StopCoroutine(m_ServerTimeCoroutine);
        }
        m_ServerTimeCoroutine = null;

    }

    #endregion
}
