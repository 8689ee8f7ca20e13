/*
 * Runs one match-3 level in a Unity scene. Awake builds the shared scene objects, Start picks the
 * game or editor state, and from then on the GameState property drives the level: its setter
 * notifies listeners and then performs the side effects of entering each state. Each frame, Update
 * ticks the board, the idle timers and the win/lose check while a play-like state is active. Board
 * pieces report destroyed goals through the CheckOrAdd and AddVictory methods, which either count
 * a goal at once or launch a flying piece that stays tracked in a list until it lands. Move
 * counting, first-swap life bookkeeping, purchased boosters kept in PlayerPrefs and the reward
 * phase all hang off this state flow.
 */
using AudioSystem;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using PersianParser;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// Awake stores the component as the static Instance and OnDestroy clears it, so other code can
/// reach Match3Manager.Instance only while a match-3 or editor scene is loaded.
/// </summary>
public class Match3Manager : MonoBehaviour
{
    /// <summary>
    /// Delay between purchased combo items placed at level start; three queued items therefore take
    /// 1.2 seconds before PlayGameOrPlayTutorial runs.
    /// </summary>
    private const float TIME_DELAY_BETWEEN_GENERATE_COMBO_ITEM_ON_LEVEL_START = 0.4f;
    /// <summary>
    /// How long the board must stay stable, after the last move or after the last unstable frame,
    /// before CheckWinLoseState moves to PreLose or PreWin.
    /// </summary>
    private const float TIME_LOSE_WIN_DELAY = 0.1f;
    /// <summary>
    /// Duration of both the HUD fade and the upward board slide in HideMatch3UIAndGameBoard, so the
    /// two finish together.
    /// </summary>
    private const float TIME_FADE_UI_AND_GAMEBOARD = 2.0f;
    /// <summary>
    /// Seconds of Playing time between shiny effects on the board; Update resets its timer after
    /// each effect.
    /// </summary>
    private const float TIME_DELAY_SHINY = 30.0f;
    /// <summary>
    /// Seconds of Playing time between victory-condition hints; the timer is independent of the
    /// shiny timer.
    /// </summary>
    private const float TIME_DELAY_VICTORY_CONDITION_HINT = 10.0f;
    /// <summary>
    /// Update passes true to GameBoard.TryShowCongrats once this many seconds have passed since the
    /// last ShowTritoCongrats call or since InitGame.
    /// </summary>
    private const float TRITO_CONGRATS_TIME_DELAY = 5f;

    /// <summary>
    /// AddGiftAfterLevelComplete compares the level number reached after a win against several of
    /// these ids to grant two boosters of the matching kind.
    /// </summary>
    public const int LEVEL_ID_SHOW_REWARD = 2;
    public const int LEVEL_ID_SHOW_BOOSTER_HUMMER = 9;
    public const int LEVEL_ID_SHOW_BOOSTER_CHANGE_ITEM = 15;
    public const int LEVEL_ID_SHOW_CHARGED_ITEM = 4;

    public const int LEVEL_ID_SHOW_BOOSTER_S_M = 13;
    public const int LEVEL_ID_SHOW_BOOSTER_XXL = 18;
    public const int LEVEL_ID_SHOW_BOOSTER_L_XXL = 24;


    /// <summary>
    /// Converts HUD sizes from pixels to world units in CreateGameBoard; for example, a
    /// 400-pixel-wide HUD spans 4 units.
    /// </summary>
    public static readonly float PIXEL_PER_UNIT = 100f;
    public static readonly string MATCH3_SCENE_NAME = "Match3Scene";
    public static readonly string MATCH3_EDITOR_SCENE_NAME = "Match3Editor";
    public static readonly string GAME_EVENT_THREE_STEPS_SCENE_NAME = "GameEventThreeSteps";
    /// <summary>
    /// PlayerPrefs key that InitGame reads as 1 to load the next level as a three-step event level,
    /// then resets to 0 so only one load uses it.
    /// </summary>
    public static readonly string PLAYER_PREFS_GAME_EVENT_THREE_STEPS_SCENE_NAME = "Player_Prefs_Game_Event_Three_Steps";
    /// <summary>
    /// PlayerPrefs flag set to 1 by the first swap of a level and back to 0 on a win or on a
    /// counted loss, so a value of 1 outlives a session that ended without either.
    /// </summary>
    public static readonly string PLAYER_PREFS_M3_GAME_PAUSED_AND_USER_KILL_APP = "Player_Prefs_M3_Game_Paused_And_User_Kill_App";

    [SerializeField] [Tooltip("Ссылка на коллектцию всех префабов")]
    private GamePieceInstance m_GamePieceInstancesPrefab;
    [SerializeField] [Tooltip("UI панель береться для рассчета насколько двигать игровое поле в зависимости от экрана, а также взаимодействия с UI")]
    private ViewMatch3HUD m_Match3HUD;
    /// <summary>
    /// The code uses this array in two ways: element i is the landing target for victory condition
    /// i, and elements 2 to 10 are returned by the fixed GetRectTransform getters below.
    /// </summary>
    [SerializeField] [Tooltip("Ссылка на трансформы рисунков шкалы reward, для полета ")]
    private RectTransform[] m_Match3TransformUICondition;
    /// <summary>
    /// HideUIFromReward indexes this array with FreeAttemptOpenReward minus one, so it needs an
    /// entry for every possible free-attempt count.
    /// </summary>
    [SerializeField] [Tooltip("Ссылка на трансформы рисунка условия победы в UI")]
    private Transform[] m_Match3TransformUIReward;
    [SerializeField] [Tooltip("UI SettingPanel")]
    private GameObject m_Match3UISetting;
    [SerializeField][Tooltip("ViewMatch3Tutorial")]
    private ViewMatch3Tutorial m_ViewMatch3Tutorial;
    private static Match3Manager m_Instance;
    /// <summary>
    /// Holds only the half-width offset derived from the HUD in CreateGameBoard, not the board's
    /// final x position.
    /// </summary>
    public static float CENTER_GAMEBOARD_X;
    /// <summary>
    /// While false, Update skips GameBoard.SyncUpdate; any touch or held mouse button sets it
    /// again.
    /// </summary>
    private bool m_IsNeedUpdateGameBoard;
    private State m_GameState;
    private int m_MoveLimit;
    /// <summary>
    /// Created on first read by the property below and parented to the current GameBoard.
    /// </summary>
    private Transform m_TransformToBlockUnmovableRotation;
    public Action<int> OnEditMoveLimitAction;
    public Action<VictoryType, int, int> OnEditConditionAction;
    public Action<float> OnEditChargeBoosterAction;
    public Action<float> OnEditRewardProgressAction;
    public Action OnHideConditionAndShowRewardProgressAction;
    public Action<int> OnAwardAttemptChangeAction;
    /// <summary>
    /// Built fresh from the level data in SetVictoryCondition; its order also selects the UI target
    /// for each condition.
    /// </summary>
    private List<Match3VictoryCondition> m_Match3VictoryCondition;
    /// <summary>
    /// Victory pieces still in flight; they count toward their condition in
    /// CheckOrAddPieceInVictoryCondition and hold off the lose check.
    /// </summary>
    private List<FlyingPieceToVictoryConditionUI> m_FlyingPieceToVictoryConditionUIList;
    /// <summary>
    /// Extra-move pieces in flight; while any remain, CheckWinLoseState will not declare a loss,
    /// because their moves have not been added yet.
    /// </summary>
    private List<FlyingPieceExtraMoveToUI> m_FlyingPieceExtraMoveToUIList;
    /// <summary>
    /// Its count is compared with the boss's remaining life so that no more pieces fly to the boss
    /// than it can still take.
    /// </summary>
    private List<FlyingPieceToBlockBigBossUI> m_FlyingPieceBlockBigBossList;
    /// <summary>
    /// Reset when moves reach zero and on every unstable frame afterwards, so the lose delay counts
    /// from the moment the board last settled.
    /// </summary>
    private float m_StartLoseTime;
    /// <summary>
    /// Reset by every CheckVictory that finds all conditions complete and on every unstable frame,
    /// so the win delay counts from the moment the board settled.
    /// </summary>
    private float m_StartWinTime;
    /// <summary>
    /// Latched true once all conditions complete, so OpenAndSaveNextLevel runs at most once per
    /// level even though CheckVictory is called many times.
    /// </summary>
    private bool m_IsVictoryConditionsComplete;
    public Action OnBoosterCompleteAction;
    /// <summary>
    /// Set by a mouse press seen during a booster state; a release is only acted on when the press
    /// was also seen here.
    /// </summary>
    private bool m_InputDownAndUp;
    public Action<State> OnGameStateChangedAction;
    /// <summary>
    /// Cleared or created each time BoosterChange is entered; it holds up to two picked items.
    /// </summary>
    private List<Item> m_BoosterChangeItemsList;
    /// <summary>
    /// Non-null while a hammer is playing out, which blocks a second hammer click until
    /// CompleteBoosterHummer clears it.
    /// </summary>
    private BoosterHummer m_BoosterHummer;
    /// <summary>
    /// False until AddPlayerTurn handles the first swap; it decides whether leaving refunds
    /// boosters, whether Escape asks for confirmation and whether lives are touched.
    /// </summary>
    private bool m_IsFirstSwapComplete;
    private float m_TimerShine;
    private float m_TimerVictoryConditionHint;
    private float m_TritoCongratsLastTime;
    /// <summary>
    /// Static, so it survives scene reloads until StartLevel calls ResetMarathonPointsCount.
    /// </summary>
    public static int GameEventMarathonPointsCount { get; private set; }
    public static Match3Manager Instance
    {
        get
        {
            return m_Instance;
        }
    }
    public GamePieceInstance GamePieceInstance { get; private set; }
    public Transform GamePoolTransform { get; private set; }
    public Transform GameFlyingUIEffectTransform { get; private set; }
    public GameBoard GameBoard { get; private set; }
    /// <summary>
    /// Matches any active scene whose name contains the editor scene name, not only an exact match.
    /// </summary>
    public bool IsEditor
    {
        get
        {
            return SceneManager.GetActiveScene().name.Contains(MATCH3_EDITOR_SCENE_NAME);
        }
        private set { }
    }
    /// <summary>
    /// True while the editor-level PlayerPrefs value is positive; LoadEditorScene sets it, and
    /// PreWin uses the same key to skip straight to Win.
    /// </summary>
    public bool IsPlayFromEditor
    {
        get
        {
            return PlayerPrefs.GetInt(LevelDescription.PLAYER_PREFS_EDITOR_LEVEL_STRING, 0) > 0;
        }
        private set { }
    }
    public bool IsPlayingState
    {
        get
        {
            return GameState == State.Playing;
        }
        private set { }
    }
    public bool IsBoosterState
    {
        get
        {
            return GameState == State.BoosterHammer || GameState == State.BoosterChange;
        }
        private set { }
    }
    public bool IsBoosterStateChangeItem
    {
        get
        {
            return GameState == State.BoosterChange;
        }
        private set { }
    }
    public bool IsPlayingOrBoosterState
    {
        get
        {
            return IsPlayingState || IsBoosterState;
        }
        private set { }
    }
    public bool IsPreRewardState { get { return GameState == State.PreReward; } private set {} }
    /// <summary>
    /// Swaps need moves left, goals not yet met and the Playing state; in the Tutorial state they
    /// are allowed regardless of moves.
    /// </summary>
    public bool IsCanSwap
    {
        get
        {
            return (MoveLimit > 0 && !m_IsVictoryConditionsComplete && GameState == State.Playing) || GameState == State.Tutorial;
        }
    }
    public bool IsPurchaseBoostersState { get { return GameState == State.PurchaseBoosters; } private set { } }
    public bool IsTutorialState { get { return GameState == State.Tutorial; } private set { } }
    public bool IsNeedUpdateGameBoard
    {
        get
        {
            return m_IsNeedUpdateGameBoard;
        }
        private set
        {
            m_IsNeedUpdateGameBoard = value;
        }
    }
    /// <summary>
    /// Every assignment, including decrements and purchased moves, raises OnEditMoveLimitAction
    /// with the new value so the HUD counter follows.
    /// </summary>
    public int MoveLimit
    {
        get
        {
            return m_MoveLimit;
        }
        private set
        {
            m_MoveLimit = value;
            if (OnEditMoveLimitAction != null)
            {
                OnEditMoveLimitAction(m_MoveLimit);
            }
        }
    }
    /// <summary>
    /// Reading this before a GameBoard exists would fail, because creation parents the new point
    /// under GameBoard.
    /// </summary>
    private Transform TransformToBlockUnmovableRotationMove
    {
        get
        {
            if (m_TransformToBlockUnmovableRotation == null)
            {
                CreateTransformToBlockUnmovableRotationMove();
            }
            return m_TransformToBlockUnmovableRotation;
        }
        set
        {
            m_TransformToBlockUnmovableRotation = value;
        }
    }
    public ShellRewardManager ShellRewardManager { get; private set; }

    /// <summary>
    /// Maps a sorting layer name to a z depth for placing sprites; more negative values lie closer
    /// to an orthographic camera looking down +z. Enum.Parse throws for a name that is not in
    /// Layer, and Layer values without a case fall back to 0.
    /// </summary>
    public static float GetZPositionByLayer(string sortingLayerName)
    {
        Layer layer = (Layer)Enum.Parse(typeof(Layer), sortingLayerName.ToString());
        switch (layer)
        {
            case Layer.Cell:
            case Layer.Treasure:
            case Layer.Tile:
            case Layer.GameboardBorder:
            case Layer.Carpet:
            case Layer.WalkerPath:
            case Layer.EffectsBottom:
            case Layer.Portal:
                return 0.0f;
            case Layer.Item:
            case Layer.Mark:
            case Layer.ItemCombo:
            case Layer.Cover:
            case Layer.PointItemMarker:
                return -2.0f;
            case Layer.Block:
            case Layer.BlockGround:
            case Layer.BlockOccupant:
            case Layer.BlockUnmovableRotation:
                return -2.0f;
            case Layer.PortalLight:
            case Layer.Wall:
                return -4.0f;
            case Layer.ItemPathWalkerAndItemPathTarget:
                return -5.0f;
            case Layer.BoosterChangeItem:
                return -7.0f;
            case Layer.Effects:
                return -6.0f;
            case Layer.GUI:
                return -10.0f;
        }
        return 0.0f;
    }

    /// <summary>
    /// The GamePieceInstance must exist first, because CreateBackground and the spawn calls read
    /// sprites and prefabs from it; the pool and flying-effect roots must exist before anything is
    /// spawned into them.
    /// </summary>
    void Awake()
    {
        m_Instance = this;
        CreateGamePieceInstances();
        CreateGamePool();
        CreateBackground();
        CreateBackgroundEffects();
        CreateFlyingUIEffectGameObject();
        PreloadObjectInPool();
    }

    /// <summary>
    /// Only scenes named like the match-3 or editor scene get a state here; in any other scene the
    /// state stays at the enum default, Idle, and Update does no game work.
    /// </summary>
    void Start()
    {
        if (SceneManager.GetActiveScene().name.Contains(MATCH3_SCENE_NAME))
        {
            GameState = State.InitGame;
            AudioManager.Instance.OnMatch3Enable();
            AudioPlayer.PlayMusicRandom(true);
            // The goals window is popped only after the loading screen has finished hiding, so it
            // does not appear under the dissolve.
            GameManager.Instance.OnFinishHide = new System.Action(()=>
            {
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Goals.ToString());
            });
            GameManager.Instance.OnEnableNewSceneDissolvingScreenImage(null, "Loading");
        }
        else if (SceneManager.GetActiveScene().name.Contains(MATCH3_EDITOR_SCENE_NAME))
        {
            GameState = State.Editor;
        }
    }

    /// <summary>
    /// Each frame: input wakes the board update, play-like states tick the board, timers and
    /// win/lose checks, and Escape leaves or asks to leave.
    /// </summary>
    void Update()
    {
        // Any touch or held left button marks the board for update, so idle boards stop syncing
        // until the next input or state change sets the flag again.
        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            SetIsNeedUpdateGameBoard(true);
        }
        if (IsPlayingState || IsBoosterState || IsPreRewardState || IsPurchaseBoostersState || IsTutorialState)
        {
            if (IsNeedUpdateGameBoard)
            {
                GameBoard.SyncUpdate();
            }
            // Only the Playing state advances the shiny and hint timers; in booster or tutorial
            // states they pause but are not reset.
            if (IsPlayingState)
            {
                m_TimerShine += Time.deltaTime;
                m_TimerVictoryConditionHint += Time.deltaTime;

                if (m_TimerShine >= TIME_DELAY_SHINY)
                {
                    m_TimerShine = 0.0f;
                    GameBoard.ShowShinyEffect();
                }
                if (m_TimerVictoryConditionHint >= TIME_DELAY_VICTORY_CONDITION_HINT)
                {
                    m_TimerVictoryConditionHint = 0.0f;
                    GameBoard.ShowVictoryConditionHint();
                }
            }
            else if (IsTutorialState && GameBoard.IsGameBoardStable())
            {
                SetIsNeedUpdateGameBoard(false);
                Match3TutorialManager.Instance.CheckCompleteTutorialStep();
            }
            else if (Instance.IsPreRewardState)
            {
                GameBoard.UpdatePreReward();
            }
            // The win/lose check runs after SyncUpdate in the same frame, so it sees the board's
            // stability after this frame's update.
            if (IsPlayingOrBoosterState)
            {
                CheckWinLoseState();
            }
            if (IsBoosterState)
            {
                CheckBoosterInputClick();
            }

            // The congrats timer runs in every play-like state and is reset only by
            // ShowTritoCongrats.
            m_TritoCongratsLastTime += Time.deltaTime;
            GameBoard.TryShowCongrats(m_TritoCongratsLastTime > TRITO_CONGRATS_TIME_DELAY);
        }
        // After the first swap, Escape opens the exit confirmation, because a life is at stake;
        // before it, the player leaves at once and LoadLocationScene refunds purchased boosters.
        if (Input.GetKeyUp(KeyCode.Escape) && Instance.IsPlayingOrBoosterState)
        {
            if (m_IsFirstSwapComplete)
            {
                Instance.SetGameState(State.ExitGame);
            }
            else
            {
                Instance.LoadLocationScene();
            }
        }
    }

    /// <summary>
    /// State machine for the level. Assigning the state notifies OnGameStateChangedAction first and
    /// then runs the entry action for the new state. Several entry actions assign the state again
    /// from inside the setter (InitGame to Intro, editor PreWin to Win), so listeners receive both
    /// states in order within one call.
    /// </summary>
    public State GameState
    {
        get
        {
            return m_GameState;
        }
        private set
        {
            m_GameState = value;
            if (OnGameStateChangedAction != null)
            {
                OnGameStateChangedAction(m_GameState);
            }

            if (m_GameState == State.InitGame)
            {
                // Board updates stay off during loading; InitGame then reads the level and chains
                // to Intro.
                SetIsNeedUpdateGameBoard(false);
                InitGame();
            }
            else if (m_GameState == State.Intro)
            {
                StartLevel();
            }
            else if (m_GameState == State.Tutorial)
            {
                SetIsNeedUpdateGameBoard(true);
            }
            else if (m_GameState == State.GeneratePurchasedBooster)
            {
                // Entered from PurchaseMoveLimit and from code that starts the level; it places
                // purchased combo items and ends in Tutorial or Playing.
                TryGeneratePurchasedBoosterOnGameBoard();
            }
            else if (m_GameState == State.Playing)
            {
                SetIsNeedUpdateGameBoard(true);
            }
            else if (m_GameState == State.Pause)
            {
            }
            else if (m_GameState == State.PreLose)
            {
                // PreLose opens the last-chance window; the possible-combination search is reset
                // rather than stopped, since play can continue after buying moves.
                GameBoard.ResetFindPossibleCombination();
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3PreLose.ToString());
            }
            else if (m_GameState == State.Lose)
            {
                // On a final loss, updates and the combination search stop before the UI and board
                // are hidden and the lose window is shown.
                SetIsNeedUpdateGameBoard(false);
                GameBoard.StopFindPossibleCombination();
                HideMatch3UIAndGameBoard();
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Lose.ToString());
            }
            else if (m_GameState == State.RestartIntro)
            {
                // The intro window is popped again and its callbacks are subscribed: starting
                // reloads the scene and closing returns to the location map.
                UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro.ToString());
                ViewWindowMatch3Intro window = UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro.ToString()).GetViewWindow() as ViewWindowMatch3Intro;
                window.OnStartGameAction += () => { RestartLevel(); };
                window.OnCloseMatch3IntoWindowAction += () => { LoadLocationScene(); };
            }
            else if (m_GameState == State.PreWin)
            {
                // In a level played from the editor, PreWin jumps straight to Win, and the return
                // skips the pre-win window and the reward hand-off.
                SetIsNeedUpdateGameBoard(true);
                if (PlayerPrefs.GetInt(LevelDescription.PLAYER_PREFS_EDITOR_LEVEL_STRING, 0) > 0)
                {
                    SetGameState(State.Win);
                    return;
                }
                
                GameBoard.StopFindPossibleCombination();
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3PreWin.ToString());

                // Swaps the HUD from goals to reward progress only when rewards are available and
                // the level is not a three-step event level.
                if (Match3TutorialManager.Instance.IsRewardAvailable() && !LevelDescription.Instance.IsLevelGameEventThreeStep() && OnHideConditionAndShowRewardProgressAction != null)
                {
                    OnHideConditionAndShowRewardProgressAction();
                }
            }
            else if (m_GameState == State.PreReward)
            {
                SetIsNeedUpdateGameBoard(true);
                GameBoard.InitRewardProgress();
            }
            else if (m_GameState == State.Reward)
            {
                // With a reward tutorial pending, the reward window opens only if the tutorial
                // check returns true or no ShellRewardManager exists yet; without one pending, it
                // always opens.
                SetIsNeedUpdateGameBoard(false);
                if (Match3TutorialManager.Instance.IsNeedShowRewardTutorial())
                {
                    if (Match3TutorialManager.Instance.CheckAndShowRewardTutorial())
                    {
                        InitRewardAndShowRewardWindow();
                    }
                    else if (ShellRewardManager == null)
                    {
                        InitRewardAndShowRewardWindow();
                    }
                }
                else
                {
                    InitRewardAndShowRewardWindow();
                }
            }
            else if (m_GameState == State.Win)
            {
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Win.ToString());
            }
            else if (m_GameState == State.ExitGame)
            {
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Exit.ToString());
            }
            else if (m_GameState == State.Reshuffle)
            {
                SetIsNeedUpdateGameBoard(true);
                UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Reshuffle.ToString());
            }
            else if (m_GameState == State.BoosterHammer)
            {
                // Entering hammer mode clears any earlier hammer and its target marker, so the
                // next valid click starts a new one.
                m_BoosterHummer = null;
                GameBoard.PointItemMarker.DeactivateMarkerPoint();
            }
            else if (m_GameState == State.BoosterChange)
            {
                // The change booster starts with an empty pick list; the list is created on first
                // entry and reused afterwards.
                GameBoard.PointItemMarker.DeactivateMarkerPoint();
                if (m_BoosterChangeItemsList != null)
                {
                    m_BoosterChangeItemsList.Clear();
                }
                else
                {
                    m_BoosterChangeItemsList = new List<Item>();
                }
            }
            else if (m_GameState == State.RestartFromEditor)
            {
                // Reloads the current scene, which rebuilds the manager and the board from
                // scratch.
                RestartLevel();
            }
        }
    }
    /// <summary>
    /// Assigning the state it already holds is refused and logged, so entry actions never run twice
    /// for the same state.
    /// </summary>
    public void SetGameState(State state)
    {
        if (GameState != state)
        {
            GameState = state;
        }
        else
        {
            Debug.LogError("== Match3Manager SetGameState couple times " + state.ToString());
        }
    }

    /// <summary>
    /// A new ShellRewardManager is created for each reward phase; the attempt and open-reward
    /// methods below use it and need it to exist.
    /// </summary>
    private void InitRewardAndShowRewardWindow()
    {
        ShellRewardManager = new ShellRewardManager();
        ShellRewardManager.Init();
        UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Reward.ToString());
    }

    /// <summary>
    /// Match3TutorialManager.Init returning true means this level has a tutorial, which takes the
    /// place of normal play.
    /// </summary>
    private void PlayGameOrPlayTutorial()
    {
        if (Match3TutorialManager.Instance.Init())
        {
            SetGameState(State.Tutorial);
        }
        else
        {
            SetGameState(State.Playing);
        }
    }

    /// <summary>
    /// Prepares a level before the board exists: the UI is hidden, the level is loaded, moves and
    /// goals are set, and the state moves to Intro.
    /// </summary>
    private void InitGame()
    {
        m_InputDownAndUp = false;
        ActivateDeativateUI(false);
        m_TimerShine = 0.0f;
        // The event flag is read as 1 and cleared right after, so only this load is treated as a
        // three-step event level.
        LevelDescription.Instance.LoadLevel(PlayerPrefs.GetInt(PLAYER_PREFS_GAME_EVENT_THREE_STEPS_SCENE_NAME, 0) == 1);
        PlayerPrefs.SetInt(PLAYER_PREFS_GAME_EVENT_THREE_STEPS_SCENE_NAME, 0);
        // Assigning through the property also pushes the starting move count to any HUD listener
        // already subscribed.
        MoveLimit = LevelDescription.Instance.MoveLimit;
        m_IsFirstSwapComplete = false;
        SetVictoryCondition();
        m_TritoCongratsLastTime = 0.0f;
        // Resets the count of bought continues, so each level starts its continue pricing fresh.
        PurchaseOutOfMoves.ResetCountLevelContinue();
        SetGameState(State.Intro);
    }

    private void ActivateDeativateUI(bool value)
    {
        m_Match3HUD.gameObject.SetActive(value);
        ActivateDeactivateUISettings(value);
    }

    private void ActivateDeactivateUISettings(bool value)
    {
        m_Match3UISetting.SetActive(value);
    }

    /// <summary>
    /// The HUD must be active and initialised before CreateGameBoard, which measures the HUD's
    /// RectTransform to place the board.
    /// </summary>
    private void StartLevel()
    {
        ActivateDeativateUI(true);
        m_Match3HUD.Init();
        ResetMarathonPointsCount();
        CreateGameBoard();
        GameBoard.PlayLevel();
    }

    /// <summary>
    /// Centers the board in the area beside the HUD. The HUD's right edge in pixels is converted to
    /// world units and halved, then the board is shifted by half a cell for each unit of difference
    /// between the empty-column counts, and likewise for rows.
    /// </summary>
    private void CreateGameBoard()
    {
        GameBoard = Instantiate(GamePieceInstance.GetGameBoardPrefab());
        GameBoard.name = "GameBoard";
        GameBoard.Init();
        RectTransform rt = m_Match3HUD.GetComponent<RectTransform>();
        float rtLeft = rt.anchoredPosition.x;
        float rtRight = rtLeft + rt.rect.size.x;
        float worldRTRight = rtRight / PIXEL_PER_UNIT;
        float deltaLeftX = worldRTRight * 0.5f;
        // For example, a HUD at x 0 that is 400 pixels wide gives 4 units and a deltaLeftX of 2;
        // empty-column counts of 2 (true) and 0 (false) then pull the center back by one
        // CELL_SIZE.
        float centerGameBoardX = (GameBoard.gameObject.transform.localPosition.x + deltaLeftX) - (GameBoard.GetCountEmptyColumn(true) - GameBoard.GetCountEmptyColumn(false)) * GameBoardCell.CELL_SIZE * 0.5f;
        float centerGameBoardY = (GameBoard.gameObject.transform.localPosition.y) + (GameBoard.GetCountEmptyRow(true) - GameBoard.GetCountEmptyRow(false)) * GameBoardCell.CELL_SIZE * 0.5f;
        // Stores only the HUD-derived offset, without the empty-column correction.
        CENTER_GAMEBOARD_X = deltaLeftX;
        GameBoard.gameObject.transform.localPosition = new Vector3(centerGameBoardX, centerGameBoardY, GameBoard.gameObject.transform.localPosition.z);
        if (m_Match3HUD != null)
        {
            // Runs after the board exists, so the HUD can read the board's boss data.
            m_Match3HUD.TryInitBigBossUI();
        }
    }

    private void CreateGamePieceInstances()
    {
        GamePieceInstance = Instantiate(m_GamePieceInstancesPrefab);
        GamePieceInstance.name = "GamePieceInstances";
        GamePieceInstance.Init();
    }

    /// <summary>
    /// Two background sprites sit 10.24 units left and right of the origin, which is 1024 pixels
    /// each at PIXEL_PER_UNIT.
    /// </summary>
    private void CreateBackground()
    {
        GameObject backgroundObjectLeft = new GameObject();
        backgroundObjectLeft.name = "Background_1";
        SpriteRenderer rendererLeft = backgroundObjectLeft.AddComponent<SpriteRenderer>();
        rendererLeft.sprite = GamePieceInstance.GetSpriteBackground(0);
        backgroundObjectLeft.transform.localPosition = new Vector3(-10.24f, 0.0f, 0.0f);

        GameObject backgroundObjectRight = new GameObject();
        backgroundObjectRight.name = "Background_2";
        SpriteRenderer rendererRight = backgroundObjectRight.AddComponent<SpriteRenderer>();
        rendererRight.sprite = GamePieceInstance.GetSpriteBackground(1);
        backgroundObjectRight.transform.localPosition = new Vector3(10.24f, 0.0f, 0.0f);
    }

    /// <summary>
    /// Uses the static GamePieceInstance.Instance rather than this class's property; a missing
    /// prefab simply leaves the scene without background effects.
    /// </summary>
    private void CreateBackgroundEffects()
    {
        GameObject particlePrefab = global::GamePieceInstance.Instance.GetGameObjectBackgroundEffects();
        if (particlePrefab != null)
        {
            GameObject particle = Instantiate(particlePrefab);
            particle.name = "Match3BackgroundEffects";
        }
    }

    private void CreateGamePool()
    {
        GameObject gamePool = new GameObject();
        gamePool.name = "GamePool";
        GamePoolTransform = gamePool.transform;
    }

    /// <summary>
    /// Takes one ShockWave from its Get and starts it once at the origin during Awake; a null
    /// result skips this.
    /// </summary>
    private void PreloadObjectInPool()
    {
        ShockWave shock = ShockWave.Get();
        if (shock != null)
        {
            shock.StartIt(new Vector3(0, 0, 0), false, TIME_DELAY_SHINY, 0.001f, TIME_LOSE_WIN_DELAY, 0.01f);
        }
    }

    private void CreateFlyingUIEffectGameObject()
    {
        GameObject gameFlyingUIEffectTransform = new GameObject();
        gameFlyingUIEffectTransform.name = "FlyingPieceToUI";
        GameFlyingUIEffectTransform = gameFlyingUIEffectTransform.transform;
    }

    /// <summary>
    /// An empty fileName loads the editor's temporary level, and any other value loads that file.
    /// An existing board is destroyed before the editor board replaces it.
    /// </summary>
    public void InitEditor(string fileName = "")
    {
        LevelDescription.Instance = null;
        if (fileName == string.Empty)
        {
            LevelDescription.Instance.LoadEditorTempLevel();
        }
        else
        {
            LevelDescription.Instance.LoadEditorLevel(fileName);
        }
        if (GameBoard != null)
        {
            Destroy(GameBoard.gameObject);
        }
        CreateEditorGameBoard();
    }

    /// <summary>
    /// Centers the full-width editor grid on the camera: the visible width is aspect times twice
    /// the orthographic size. For example, aspect 1.5 and size 5 give 15 units; with a 10-unit
    /// board the shift is 2.5 minus half a cell.
    /// </summary>
    private void CreateEditorGameBoard()
    {
        GameBoard = Instantiate(GamePieceInstance.GetGameBoardEditorPrefab());
        GameBoard.name = "EditorGameBoard";
        GameBoard.Init();
        float gameBoardWidth = global::GameBoard.MAX_COLUMN * GameBoardCell.CELL_SIZE;
        float deltaLeftX = (Camera.main.aspect * 2 * Camera.main.orthographicSize - gameBoardWidth) * 0.5f - GameBoardCell.CELL_SIZE * 0.5f;
        GameBoard.gameObject.transform.localPosition = new Vector3(deltaLeftX, GameBoard.gameObject.transform.localPosition.y, GameBoard.gameObject.transform.localPosition.z);
    }

    /// <summary>
    /// Counts one player move. On the first swap it also clears the purchased-booster keys and
    /// records the life and kill flags, and it starts the lose timer when moves reach zero.
    /// </summary>
    public void AddPlayerTurn()
    {
        MoveLimit--;
        GameBoard.AddPlayerTurn();
        if (!m_IsFirstSwapComplete)
        {
            ResetPurchasedBoosterForFirstMove();
        }
        // Starting the lose timer here means CheckWinLoseState waits at least TIME_LOSE_WIN_DELAY
        // after the last move, even if the board is already stable.
        if (MoveLimit == 0)
        {
            m_StartLoseTime = Time.time;
        }
        SetIsNeedUpdateGameBoard(true);
        // RemoveOneLife checks m_IsFirstSwapComplete itself, so it must run before the flag is set
        // on the next line.
        if (!m_IsFirstSwapComplete)
        {
            RemoveOneLife();
        }
        m_IsFirstSwapComplete = true;
    }

    /// <summary>
    /// Spends one move without counting a player turn, life bookkeeping or the lose timer.
    /// </summary>
    public void ChangeMoveLimitWhenCreateComboItemFromPreReward()
    {
        MoveLimit--;
    }

    /// <summary>
    /// Resolves a booster click on release: the hammer needs one valid target, and the change
    /// booster needs two distinct items. An invalid or empty click cancels the booster and returns
    /// to Playing without spending it.
    /// </summary>
    private void CheckBoosterInputClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_InputDownAndUp = true;
        }
        // The release is turned into a board cell by projecting the mouse position through the
        // main camera.
        if (Input.GetMouseButtonUp(0) && m_InputDownAndUp)
        {
            m_InputDownAndUp = false;
            Vector3 inputHostPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            GameBoardCell cell = GameBoard.GetCellByPostion(inputHostPosition);
            switch (GameState)
            {
                case State.BoosterHammer:
                    // A second click while a hammer is already running falls to the else branch
                    // and cancels the booster state.
                    if (cell != null && m_BoosterHummer == null)
                    {
                        // Only stable content that is not being destroyed and that accepts the
                        // hammer is hit; the booster count is spent later, in
                        // CompleteBoosterHummer.
                        if (cell.HasContent && cell.Content.IsStable && !cell.Content.IsDestroyingProcess && cell.Content.CanClickByBoosterHummer())
                        {
                            cell.SetIsCanCreateCarpet(true);
                            GameObject spawnedPfortal = SimplePool.Spawn(GamePieceInstance.GetBoosterHammerPrefab(), Vector3.zero, Quaternion.identity, GamePoolTransform);
                            m_BoosterHummer = spawnedPfortal.GetComponent<BoosterHummer>();
                            m_BoosterHummer.Init(cell);
                            WrapperMatch3Sound.Instance.PlaySound_BoosterHummer();
                        }
                        else
                        {
                            BoosterCompleteAndGamePlaying();
                        }
                    }
                    else
                    {
                        BoosterCompleteAndGamePlaying();
                    }
                    break;
                case State.BoosterChange:
                    // Items under a cover, items being destroyed and the two extra-move combo
                    // types cannot be picked; clicking one cancels the booster.
                    if (cell != null && m_BoosterChangeItemsList.Count != 2)
                    {
                        if (cell.HasContent && cell.Content is Item &&
                            !cell.Content.HasChildCover &&
                            !cell.Content.IsDestroyingProcess &&
                            cell.Content.Type != (int)ItemType.ITEM_COMBO_EXTRA_MOVES_L_Q && cell.Content.Type != (int)ItemType.ITEM_COMBO_EXTRA_MOVES_S_Q)
                        {
                            // Clicking the first pick again is ignored, so the same item cannot
                            // fill both slots.
                            if (m_BoosterChangeItemsList.Count == 1 && m_BoosterChangeItemsList[0] == (cell.Content as Item))
                            {
                                return;
                            }
                            m_BoosterChangeItemsList.Add(cell.Content as Item);
                        }
                        else
                        {
                            BoosterCompleteAndGamePlaying();
                            return;
                        }

                        if (m_BoosterChangeItemsList.Count == 1)
                        {
                            GameBoard.PointItemMarker.ActivateMarkerPoint(m_BoosterChangeItemsList[0].HostingCell.transform);
                            GameBoard.ShowHintFromBoosterChangeItem(m_BoosterChangeItemsList[0].HostingCell);
                        }
                        // With two picks, both halves of the change effect are spawned on the same
                        // list, with true for one and false for the other;
                        // CompleteBoosterChangeItem then spends the booster and clears the list.
                        if (m_BoosterChangeItemsList.Count == 2)
                        {
                            GameBoard.PointItemMarker.DeactivateMarkerPoint();
                            GameBoard.ResetFindPossibleCombination();
                            GameObject spawnedObject = SimplePool.Spawn(Instance.GamePieceInstance.GetBoosterChangeItem_1(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
                            BoosterItemChange booster = spawnedObject.GetComponent<BoosterItemChange>();
                            booster.Init(m_BoosterChangeItemsList, true);
                            spawnedObject = SimplePool.Spawn(Instance.GamePieceInstance.GetBoosterChangeItem_2(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
                            booster = spawnedObject.GetComponent<BoosterItemChange>();
                            booster.Init(m_BoosterChangeItemsList, false);

                            CompleteBoosterChangeItem();
                        }
                    }
                    else
                    {
                        BoosterCompleteAndGamePlaying();
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Shared exit from both boosters: resolves matches the booster may have created, removes the
    /// marker, resets the hint search, notifies listeners, returns to Playing and checks whether
    /// the goals are now met.
    /// </summary>
    private void BoosterCompleteAndGamePlaying()
    {
        GameBoard.Mechanics.OnChechAndDestroyMatchOnTheBoard();
        GameBoard.PointItemMarker.DeactivateMarkerPoint();
        GameBoard.ResetFindPossibleCombination();
        if (OnBoosterCompleteAction != null)
        {
            OnBoosterCompleteAction();
        }
        SetGameState(State.Playing);
        CheckVictory();
    }

    public void SaveLevelFromEditor(string levelName)
    {
        GameBoard.SaveLevelFromEditor(levelName);
    }

    /// <summary>
    /// Records a win: the life bookkeeping, the level advance and gifts for normal levels, then the
    /// profile is saved and the restart counter is cleared.
    /// </summary>
    private void OpenAndSaveNextLevel()
    {
        AddOneLifeAferWin();
        int currentLevel = Profile.GetProfileModel.current_level;
        if (!LevelDescription.Instance.IsLevelGameEventThreeStep())
        {
            // Three-step event levels leave current_level unchanged, so neither gifts nor the win
            // background action apply to them.
            Profile.GetProfileModel.current_level = ++currentLevel;
            AddGiftAfterLevelComplete();
            BackgroundActionsManager.ScheduleBackgroundActionToPlay(BackgroundActionsManager.BackgroundActionsType.Match3LevelWin);
        }
        Profile.UpdateProfile();
        PlayerPrefs.SetInt(LevelDescription.PLAYER_PREFS_RESTART_CURRENT_LEVEL, 0);
        GameEventManager.Instance.LevelComplete();
    }

    public void DebugLevelSkip()
    {
        OpenAndSaveNextLevel();
    }

    /// <summary>
    /// Runs after current_level has been raised, so it matches the level just reached; for example,
    /// winning level 8 makes it 9 and grants two hammers.
    /// </summary>
    public void AddGiftAfterLevelComplete()
    {
        switch (Profile.GetProfileModel.current_level)
        {
            case Match3Manager.LEVEL_ID_SHOW_BOOSTER_HUMMER:
                Profile.EditCountBooster(eBooster.booster_Hummer, 2);
                break;
            case Match3Manager.LEVEL_ID_SHOW_BOOSTER_CHANGE_ITEM:
                Profile.EditCountBooster(eBooster.booster_ChangeItem, 2);
                break;
            case Match3Manager.LEVEL_ID_SHOW_BOOSTER_S_M:
                Profile.EditCountBooster(eBooster.booster_Combo_S_M, 2);
                break;
            case Match3Manager.LEVEL_ID_SHOW_BOOSTER_XXL:
                Profile.EditCountBooster(eBooster.booster_Combo_XXL, 2);
                break;
            case Match3Manager.LEVEL_ID_SHOW_BOOSTER_L_XXL:
                Profile.EditCountBooster(eBooster.booster_Combo_L_XXL, 2);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Adds the purchased moves, increments one PlayerPrefs counter per bought item type, named by
    /// that type's string, then enters GeneratePurchasedBooster, which reads the booster keys with
    /// matching names.
    /// </summary>
    public void PurchaseMoveLimit()
    {
        PurchaseOutOfMovesProperties purchaseOutOfMoves = PurchaseOutOfMoves.GetPurchaseOutOfMoves();
        MoveLimit = MoveLimit + purchaseOutOfMoves.MoveLimit;
        WrapperUISound.Instance.PlaySound_AddMoves();
        for (int i = 0; i < purchaseOutOfMoves.GetPurchaseOutOfMovesType().Length; i++)
        {
            string key = purchaseOutOfMoves.GetPurchaseOutOfMovesType()[i].ToString();
            int value = PlayerPrefs.GetInt(key, 0);
            value++;
            PlayerPrefs.SetInt(key, value);
        }
        PurchaseOutOfMoves.IncrementContinueLevel();
        ActivateDeactivateUISettings(true);
        SetGameState(State.GeneratePurchasedBooster);
    }

    /// <summary>
    /// Stores the temporary level id under the editor key, which later makes IsPlayFromEditor true,
    /// then loads the editor scene.
    /// </summary>
    private void LoadEditorScene()
    {
        PlayerPrefs.SetInt(LevelDescription.PLAYER_PREFS_EDITOR_LEVEL_STRING, LevelDescription.LEVEL_TEMP_FILE);
        SceneManager.LoadScene(MATCH3_EDITOR_SCENE_NAME);
    }

    /// <summary>
    /// Leaving before the first swap refunds purchased boosters. The HUD unsubscribes before the
    /// scene changes, and the target is the editor, the event scene or the location scene.
    /// </summary>
    public void LoadLocationScene()
    {
        if (!m_IsFirstSwapComplete)
        {
            ReturnPurchasedBooster();
        }
        if (m_Match3HUD != null)
        {
            m_Match3HUD.UnsibscribeFromAction();
        }
        if (IsPlayFromEditor)
        {
            LoadEditorScene();
        }
        else
        {
            ObjectsManager.ClearAllСache();
            if (LevelDescription.Instance.IsLevelGameEventThreeStep())
            {
                GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.GameEventThreeSteps, 0f);
            }
            else
            {
                GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Location_01_01, 0f);
            }
        }
    }

    /// <summary>
    /// With caching off, the shared piece collection, the swap AI, the tutorial manager and the
    /// pool are destroyed; unused assets are always unloaded and the static instance cleared.
    /// </summary>
    void OnDestroy()
    {
        if (!TritosAdventureOptimization.IsOpmimizationNeedCache())
        {
            GamePieceInstance.DestroyInstance();
            GamePieceInstance = null;
            SwapAI.Instance.Destroy();
            Match3TutorialManager.Instance.Destroy();
            SimplePool.DestroyPool();
        }
        Resources.UnloadUnusedAssets();
        m_Instance = null;
    }

    /// <summary>
    /// Reloading the active scene runs Awake and Start again, so the level restarts from InitGame.
    /// </summary>
    private void RestartLevel()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Rebuilds all goal and flying lists for a new level; each VictoryData entry becomes one
    /// condition in the same order.
    /// </summary>
    private void SetVictoryCondition()
    {
        m_IsVictoryConditionsComplete = false;
        m_Match3VictoryCondition = new List<Match3VictoryCondition>();
        m_FlyingPieceToVictoryConditionUIList = new List<FlyingPieceToVictoryConditionUI>();
        m_FlyingPieceExtraMoveToUIList = new List<FlyingPieceExtraMoveToUI>();
        m_FlyingPieceBlockBigBossList = new List<FlyingPieceToBlockBigBossUI>();
        FlyingPieceBase.ResetFlyingSortingOrder();
        List<VictoryData> victoryData = LevelDescription.Instance.GetVictoryData();
        for (int i = 0; i < victoryData.Count; i++)
        {
            m_Match3VictoryCondition.Add(new Match3VictoryCondition(victoryData[i].type, victoryData[i].value));
        }
    }
    public List<Match3VictoryCondition> GetMatch3VictoryCondition()
    {
        return m_Match3VictoryCondition;
    }

    /// <summary>
    /// Maps a destroyed item type to its goal. With isNeedUpdateUI false it only asks whether the
    /// item would count (true if it would). With true it counts the item or launches its flying
    /// piece. Extra-move items always return false.
    /// </summary>
    public bool CheckOrAddVictoryItem(ItemType type, bool isNeedUpdateUI, Transform transformFrom, bool playWithFlyingEffect)
    {
        // When a big boss exists and its item type matches, a piece flies to the boss as long as
        // the boss's life exceeds the pieces already flying; in update mode the switch below then
        // still runs for the same type.
        if (BlockBigBoss.BLOCK_BIG_BOSS != null && GameBoard.BossDataItemType == type && BlockBigBoss.BLOCK_BIG_BOSS.LifeGameBoardPiece > m_FlyingPieceBlockBigBossList.Count)
        {
            if (isNeedUpdateUI)
            {
                GameObject fleingPiece = SimplePool.Spawn(Instance.GamePieceInstance.GetFlyingPieceToBlockBigBossUIPrefab(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
                FlyingPieceToBlockBigBossUI flyingVictoryCondition = fleingPiece.GetComponent<FlyingPieceToBlockBigBossUI>();
                flyingVictoryCondition.Init(transformFrom, GetRectTransformBigBlockBossPointUI(),type);
            }
            else
            {
                return true;
            }
        }
        switch (type)
        {
            case ItemType.ITEM_1:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_1, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            case ItemType.ITEM_2:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_2, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            case ItemType.ITEM_3:
                // During the marathon event, type 3 items count toward their goal without a flying
                // piece.
                if (GameEventManager.Instance.IsGameEventActive(GameEventType.MARATHON))
                {
                    return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_3, isNeedUpdateUI, transformFrom, false);
                }
                else
                {
                    return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_3, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
                }
            case ItemType.ITEM_4:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_4, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            case ItemType.ITEM_5:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_5, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            case ItemType.ITEM_6:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_6, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            case ItemType.ITEM_INGREDIENT_1:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_INGREDIENT_1, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            case ItemType.ITEM_INGREDIENT_2:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_INGREDIENT_2, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            case ItemType.ITEM_INGREDIENT_3:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_INGREDIENT_3, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            case ItemType.ITEM_PATH_TARGET:
                // Wakes the board update before counting, since a path target reaching its goal
                // changes the board.
                SetIsNeedUpdateGameBoard(true);
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_PATH_TARGET, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            case ItemType.ITEM_TRASH_1:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_TRASH, isNeedUpdateUI, transformFrom, false);
            case ItemType.ITEM_GOLD:
                WrapperMatch3Sound.Instance.PlaySound_DestroyItem(type, 0);
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_ITEM_GOLD, isNeedUpdateUI, transformFrom, playWithFlyingEffect);
            // Extra-move items are not goals; in update mode they launch a piece toward the move
            // counter, which is expected to add the moves when it arrives.
            case ItemType.ITEM_EXTRA_MOVE_1:
            case ItemType.ITEM_EXTRA_MOVE_2:
            case ItemType.ITEM_EXTRA_MOVE_3:
            case ItemType.ITEM_EXTRA_MOVE_4:
            case ItemType.ITEM_EXTRA_MOVE_5:
                if (isNeedUpdateUI)
                {
                    CreateFlyingPieceExtraMoves(type, transformFrom);
                }
                return false;
            default:
                return false;
        }
    }

    private void CreateFlyingPieceExtraMoves(ItemType type, Transform transformFrom)
    {
        GameObject fleingPiece = SimplePool.Spawn(Instance.GamePieceInstance.GetFlyingPieceExtraMoveToUIPrefab(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
        FlyingPieceExtraMoveToUI flyingVictoryCondition = fleingPiece.GetComponent<FlyingPieceExtraMoveToUI>();
        flyingVictoryCondition.Init(type, transformFrom, GetRectTransformMoveLimitUI());
    }

    public void AddVictoryTile()
    {
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_TILE, true, null, false);
    }

    public void AddVictoryCarpet()
    {
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_CARPET, true, null, false);
    }

    public void AddVictoryTileBlock(TileType type)
    {
        switch (type)
        {
            case TileType.TILE_OCCUPANT_COVER:
                CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_TILE_OCCUPANT_COVER, true, null, false);
                break;
            default:
                break;
        }
    }

    public void AddVictoryTreasure(bool needAddVictoryValue, Transform transformFrom, bool playWithFlyingEffect, Sprite sprite)
    {
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_TREASURE, needAddVictoryValue, transformFrom, playWithFlyingEffect, sprite);
    }

    public void AddVictoryBlockCage(bool needAddVictoryValue, Transform transformFrom, bool playWithFlyingEffect)
    {
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_CAGE, needAddVictoryValue, transformFrom, playWithFlyingEffect);
    }

    public void AddVictoryBlockUnmovableColor()
    {
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_BLOCK_UNMOVABLE_COLOR, true, null, false);
    }

    public void AddVictoryBlockBigBoss()
    {
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_BIG_BOSS, true, null, false);
    }

    /// <summary>
    /// Counts the goal, then sends a piece to the board-local point only when the level has no
    /// rotation goal, so the piece always has somewhere to fly.
    /// </summary>
    public void AddVictoryBlockUnmovableRotation(bool needAddVictoryValue, Transform transformFrom, bool playWithFlyingEffect)
    {
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_BLOCK_ROTATION, needAddVictoryValue, transformFrom, playWithFlyingEffect);
        bool needCreateFlyingPiece = true;
        for (int i = 0; i < m_Match3VictoryCondition.Count; i++)
        {
            if (m_Match3VictoryCondition[i].Type == VictoryType.VICTORY_BLOCK_ROTATION)
            {
                needCreateFlyingPiece = false;
            }
        }
        if (needCreateFlyingPiece)
        {
            GameObject fleingPiece = SimplePool.Spawn(Instance.GamePieceInstance.GetFlyingPieceBlockUnmovableRotationPrefab(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
            FlyingPieceBlockUnmovableRotation flyingVictoryCondition = fleingPiece.GetComponent<FlyingPieceBlockUnmovableRotation>();
            flyingVictoryCondition.Init(transformFrom, TransformToBlockUnmovableRotationMove, transformFrom.eulerAngles);
        }
    }

    private void CreateTransformToBlockUnmovableRotationMove()
    {
        GameObject pointMove = new GameObject();
        pointMove.name = "PointTomoveBlockUnmovableRotation";
        pointMove.transform.SetParent(GameBoard.gameObject.transform);
        pointMove.transform.localPosition = Vector3.zero;
        TransformToBlockUnmovableRotationMove = pointMove.transform;
    }

    public void AddVictoryBlockGrowColor(bool needAddVictoryValue, Transform transformFrom, bool playWithFlyingEffect, int type)
    {
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_BLOCK_GROW_COLOR, needAddVictoryValue, transformFrom, playWithFlyingEffect, Instance.GamePieceInstance.GetSpriteFlyingPieceGrowColor(type));
    }

    public bool AddVictoryMark(bool needAddVictoryValue, Transform transformFrom, bool playWithFlyingEffect)
    {
        return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_MARK, needAddVictoryValue, transformFrom, playWithFlyingEffect);
    }

    public bool AddVictoryCover(CoverType type, bool needAddVictoryValue, Transform transformFrom, bool playWithFlyingEffect)
    {
        switch (type)
        {
            case CoverType.COVER_TRAVELER:
                return CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_COVER_TRAVELER, needAddVictoryValue, transformFrom, playWithFlyingEffect);
        }
        return false;
    }

    public void AddVictoryOccupantBlock()
    {
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_OCCUPANT, true, null, false);
        CheckOrAddPieceInVictoryCondition(VictoryType.VICTORY_OCCUPANT_LIMIT, true, null, false);
    }

    /// <summary>
    /// A condition takes the piece only while current plus in-flight stays below need. For example,
    /// with need 10 and current 7, a piece is accepted with 2 in flight (9 &lt; 10) but not with 3
    /// (10 &lt; 10 fails). Probe mode returns true; update mode returns false.
    /// </summary>
    private bool CheckOrAddPieceInVictoryCondition(VictoryType type, bool isNeedUpdateVictoryValue, Transform transformFrom, bool playWithFlyingEffect, Sprite sprite = null)
    {
        for (int i = 0; i < m_Match3VictoryCondition.Count; i++)
        {
            if (m_Match3VictoryCondition[i].Type == type &&
                !m_Match3VictoryCondition[i].IsConditionComplete() &&
                m_Match3VictoryCondition[i].CurrentValue + GetFlyingPieceCountToVictoryConditionUI(type) < m_Match3VictoryCondition[i].NeedValue)
            {
                // Probe mode returns on the first open condition without changing anything.
                if (!isNeedUpdateVictoryValue)
                {
                    return true;
                }
                // The flying piece carries the condition and its UI target i; the count rises when
                // it lands, and AddFlyingPieceToVictoryConditionUI is where in-flight pieces get
                // counted.
                if (playWithFlyingEffect)
                {
                    GameObject fleingPiece = SimplePool.Spawn(Instance.GamePieceInstance.GetFlyingPieceVictoryConditionInfoPrefab(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
                    FlyingPieceToVictoryConditionUI flyingVictoryCondition = fleingPiece.GetComponent<FlyingPieceToVictoryConditionUI>();
                    flyingVictoryCondition.Init(type, transformFrom, m_Match3TransformUICondition[i], m_Match3VictoryCondition[i], sprite, transformFrom.eulerAngles);
                    PlayOrStopPlaySoundFlyingGoal(type, true);
                }
                else
                {
                    // Without a flight, the condition is updated at once and victory is checked
                    // immediately.
                    m_Match3VictoryCondition[i].UpdateCondition(type);
                    CheckVictory();
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Every condition gets the board's current occupant count with its own type and applies it
    /// only if it tracks that type; this version does not check the list for null.
    /// </summary>
    public void UpdateM3VictoryConditionForOccupantBlock()
    {
        for (int index = 0; index < m_Match3VictoryCondition.Count; index++)
        {
            m_Match3VictoryCondition[index].UpdateDynamicCondition(m_Match3VictoryCondition[index].Type, GameBoard.GetOccupantBlockCount());
        }
    }

    public void UpdateM3VictoryConditionForTileBlockOccupantCover()
    {
        if (m_Match3VictoryCondition != null)
        {
            for (int index = 0; index < m_Match3VictoryCondition.Count; index++)
            {
                m_Match3VictoryCondition[index].UpdateDynamicCondition(m_Match3VictoryCondition[index].Type, GameBoard.GetTileBlockOccupantCoverCount());
            }
        }
    }

    /// <summary>
    /// Lets board code ask whether the carpet is a goal for this level.
    /// </summary>
    public bool IsVictoryConditionIsCarpet()
    {
        for (int i = 0; i < m_Match3VictoryCondition.Count; i++)
        {
            if (m_Match3VictoryCondition[i].Type == VictoryType.VICTORY_CARPET)
            {
                return true;
            }
        }
        return false;
    }

    public void CreateAnimationWhenGenerateComboItem(ItemType type, Transform m_Transform, Transform transformForCreateComboItem)
    {
        GameObject fleingPieceGenerateComboItem = SimplePool.Spawn(Instance.GamePieceInstance.GetFlyingPieceItemCreateComboItemPrefab(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
        FlyingPieceToCreateComboItem flyingPiecteComboItem = fleingPieceGenerateComboItem.GetComponent<FlyingPieceToCreateComboItem>();
        flyingPiecteComboItem.Init(type, m_Transform, transformForCreateComboItem);
    }

    /// <summary>
    /// Only the listed goal types use the looping goal-fly sound; tile, carpet, trash and the other
    /// types fly or count silently.
    /// </summary>
    public void PlayOrStopPlaySoundFlyingGoal(VictoryType type, bool playSound)
    {
        switch (type)
        {
            case VictoryType.VICTORY_ITEM_1:
            case VictoryType.VICTORY_ITEM_2:
            case VictoryType.VICTORY_ITEM_3:
            case VictoryType.VICTORY_ITEM_4:
            case VictoryType.VICTORY_ITEM_5:
            case VictoryType.VICTORY_ITEM_6:
            case VictoryType.VICTORY_INGREDIENT_1:
            case VictoryType.VICTORY_INGREDIENT_2:
            case VictoryType.VICTORY_INGREDIENT_3:
            case VictoryType.VICTORY_TREASURE:
            case VictoryType.VICTORY_CAGE:
            case VictoryType.VICTORY_BLOCK_ROTATION:
            case VictoryType.VICTORY_ITEM_PATH_TARGET:
            case VictoryType.VICTORY_ITEM_GOLD:
            case VictoryType.VICTORY_MARK:
            case VictoryType.VICTORY_BLOCK_GROW_COLOR:
            case VictoryType.VICTORY_BIG_BOSS:
                if (playSound)
                {
                    WrapperMatch3Sound.Instance.PlayLoopSound_GoalFly();
                }
                else
                {
                    WrapperMatch3Sound.Instance.StopPlayLoopSound_GoalFly();
                }
                break;
        }
    }

    /// <summary>
    /// Counts in-flight pieces for one goal type, so the cap in CheckOrAddPieceInVictoryCondition
    /// covers pieces that have not landed yet.
    /// </summary>
    private int GetFlyingPieceCountToVictoryConditionUI(VictoryType type)
    {
        int count = 0;
        for (int i = 0; i < m_FlyingPieceToVictoryConditionUIList.Count; i++)
        {
            if (m_FlyingPieceToVictoryConditionUIList[i].VictoryType == type)
            {
                count++;
            }
        }
        return count;
    }

    public void AddFlyingPieceToVictoryConditionUI(FlyingPieceToVictoryConditionUI flyingPiece)
    {
        m_FlyingPieceToVictoryConditionUIList.Add(flyingPiece);
    }

    /// <summary>
    /// When the last piece lands, the shared sorting order is reset so later flights start from the
    /// base order; victory is checked after every landing.
    /// </summary>
    public void CheckVictoryAndRemoveFlyingPieceToVictoryConditionUI(FlyingPieceToVictoryConditionUI flyingPiece)
    {
        m_FlyingPieceToVictoryConditionUIList.Remove(flyingPiece);
        if (m_FlyingPieceToVictoryConditionUIList.Count == 0)
        {
            FlyingPieceBase.ResetFlyingSortingOrder();
        }
        CheckVictory();
    }

    /// <summary>
    /// Fixed slots of the condition array: 10 boss, 9 shrimp congrats, 8 and 7 change booster, 6
    /// and 5 hammer, 4 charged booster, 3 reward progress, 2 move limit.
    /// </summary>
    private RectTransform GetRectTransformBigBlockBossPointUI()
    {
        return m_Match3TransformUICondition[10];
    }

    private RectTransform GetRectTransformShrimpCongratsUI()
    {
        return m_Match3TransformUICondition[9];
    }
    
    public RectTransform GetRectTransformBoosterChangeItemCounterUI()
    {
        return m_Match3TransformUICondition[8];
    }
    
    public RectTransform GetRectTransformBoosterChangeItemUI()
    {
        return m_Match3TransformUICondition[7];
    }

    public RectTransform GetRectTransformBoosterHummerCounterUI()
    {
        return m_Match3TransformUICondition[6];
    }

    public RectTransform GetRectTransformBoosterHummerUI()
    {
        return m_Match3TransformUICondition[5];
    }

    public RectTransform GetRectTransformChargedBoosterUI()
    {
        return m_Match3TransformUICondition[4];
    }

    public RectTransform GetRectTransformRewardProgressUI()
    {
        return m_Match3TransformUICondition[3];
    }

    public RectTransform GetRectTransformMoveLimitUI()
    {
        return m_Match3TransformUICondition[2];
    }

    public void UpdateConditionUI(VictoryType type, int currentValue, int needValue)
    {
        if (OnEditConditionAction != null)
        {
            OnEditConditionAction(type, currentValue, needValue);
        }
    }

    /// <summary>
    /// Returns at the first unfinished condition; with all of them complete (including an empty
    /// list) it hides settings, restarts the win timer and saves progress only on the first pass.
    /// </summary>
    private void CheckVictory()
    {
        for (int i = 0; i < m_Match3VictoryCondition.Count; i++)
        {
            if (!m_Match3VictoryCondition[i].IsConditionComplete())
            {
                return;
            }
        }
        ActivateDeactivateUISettings(false);
        m_StartWinTime = Time.time;
        if (!m_IsVictoryConditionsComplete)
        {
            OpenAndSaveNextLevel();
        }
        m_IsVictoryConditionsComplete = true;

    }

    /// <summary>
    /// Loss needs zero moves, unmet goals and no goal or extra-move pieces in flight. Either
    /// outcome then waits for a stable board plus TIME_LOSE_WIN_DELAY, and any unstable frame
    /// restarts that wait.
    /// </summary>
    private void CheckWinLoseState()
    {
        if (MoveLimit == 0 && !m_IsVictoryConditionsComplete && m_FlyingPieceToVictoryConditionUIList.Count == 0 && m_FlyingPieceExtraMoveToUIList.Count == 0)
        {
            // Settings are hidden as soon as the loss conditions hold, even before the board
            // settles.
            ActivateDeactivateUISettings(false);
            if (GameBoard.IsGameBoardStable())
            {
                if (Time.time - m_StartLoseTime > TIME_LOSE_WIN_DELAY)
                {
                    SetGameState(State.PreLose);
                }
            }
            else
            {
                // While the board keeps moving, the hint search is reset and the lose timer pushed
                // forward, so a cascade can still create goals or moves first.
                GameBoard.ResetFindPossibleCombination();
                m_StartLoseTime = Time.time;
            }
        }
        if (m_IsVictoryConditionsComplete)
        {
            if (GameBoard.IsGameBoardStable())
            {
                if (Time.time - m_StartWinTime > TIME_LOSE_WIN_DELAY)
                {
                    SetGameState(State.PreWin);
                }
            }
            else
            {
                // During a win cascade the hint search is stopped rather than reset, since no
                // further player move follows.
                GameBoard.StopFindPossibleCombination();
                m_StartWinTime = Time.time;
            }
        }
    }

    public void ChangeChargedBooster(float value)
    {
        if (OnEditChargeBoosterAction != null)
        {
            OnEditChargeBoosterAction(value);
        }
    }

    public void ChangeRewardProgress(float value)
    {
        if (OnEditRewardProgressAction != null)
        {
            OnEditRewardProgressAction(value);
        }
    }

    /// <summary>
    /// Called when a hammer finishes; the hammer count is spent only here, so a cancelled hammer
    /// costs nothing.
    /// </summary>
    public void CompleteBoosterHummer()
    {
        m_BoosterHummer = null;
        Profile.EditCountBooster(eBooster.booster_Hummer, -1);
        BoosterCompleteAndGamePlaying();
    }

    public void CompleteBoosterChangeItem()
    {
        Profile.EditCountBooster(eBooster.booster_ChangeItem, -1);
        m_BoosterChangeItemsList.Clear();
        GameBoard.ResetFindPossibleCombination();
        BoosterCompleteAndGamePlaying();
    }

    public bool IsRewardProgressFilling()
    {
        return m_Match3HUD.IsRewardProgressFilling();
    }

    public int GetTotalPercentRewardProgress()
    {
        return m_Match3HUD.GetTotalPercentRewardProgress();
    }

    /// <summary>
    /// These attempt methods need the ShellRewardManager that InitRewardAndShowRewardWindow creates
    /// in the Reward state.
    /// </summary>
    public void AttemptAwardPurchased(int value)
    {
        ShellRewardManager.AddAttemptAwardForPurchase(value);
        AwardAttemptChange();
    }

    public void AttemptAwardAddForAds()
    {
        ShellRewardManager.AddAttemptAwardForAds();
        AwardAttemptChange();
    }

    public void AttemptOpenRewardFree()
    {
        ShellRewardManager.AddAttemptAwardForFree();
        AwardAttemptChange();
    }

    private void AwardAttemptChange()
    {
        if (OnAwardAttemptChangeAction != null)
        {
            OnAwardAttemptChangeAction(ShellRewardManager.AttemptOpenReward);
        }
    }

    /// <summary>
    /// After opening, listeners receive the remaining attempt count, so the UI updates before the
    /// caller uses the rewards.
    /// </summary>
    public RewardProperties OpenReward()
    {
        RewardProperties rewards = ShellRewardManager.OpenReward();
        AwardAttemptChange();
        return rewards;
    }

    /// <summary>
    /// Spawns a piece from the move counter to a board cell, with a trail attached as a child at
    /// the piece's origin.
    /// </summary>
    public void CreateFlyingPieceGenerateComboItemFromMoves(GameBoardCell gameBoardCell)
    {
        GameObject fleingPieceGenerateComboItemFromMoves = SimplePool.Spawn(GamePieceInstance.GetFlyingPieceGenerateComboItemFromMovesPrefab(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
        FlyingPieceGenerateComboItemFromMoves flyingPieceCGenerateComboItemFromMoves = fleingPieceGenerateComboItemFromMoves.GetComponent<FlyingPieceGenerateComboItemFromMoves>();
        flyingPieceCGenerateComboItemFromMoves.Init(GetRectTransformMoveLimitUI(), gameBoardCell.CellTransform, gameBoardCell);
        GameObject trailRenderer = Instantiate(GamePieceInstance.GetTrailGenerateComboItemFromMovesPrefab(), fleingPieceGenerateComboItemFromMoves.transform);
        trailRenderer.transform.localPosition = Vector3.zero;
        // The trail shares the piece's sorting layer one order lower, so it draws behind the
        // piece.
        trailRenderer.GetComponent<TrailRenderer>().sortingLayerName = flyingPieceCGenerateComboItemFromMoves.SpriteRenderer.sortingLayerName;
        trailRenderer.GetComponent<TrailRenderer>().sortingOrder = flyingPieceCGenerateComboItemFromMoves.SpriteRenderer.sortingOrder - 1;
    }

    /// <summary>
    /// On the first swap, the kill flag is raised and the restart counter is incremented;
    /// AddOneLifeAferWin later lowers both on a win.
    /// </summary>
    private void RemoveOneLife()
    {
        if (!m_IsFirstSwapComplete)
        {
            PlayerPrefs.SetInt(PLAYER_PREFS_M3_GAME_PAUSED_AND_USER_KILL_APP, 1);
            int currentValueLifePref = PlayerPrefs.GetInt(LevelDescription.PLAYER_PREFS_RESTART_CURRENT_LEVEL, 0);
            currentValueLifePref++;
            PlayerPrefs.SetInt(LevelDescription.PLAYER_PREFS_RESTART_CURRENT_LEVEL, currentValueLifePref);
        }
    }

    /// <summary>
    /// A level lost or left after the first swap costs one of the profile's lives; the session
    /// ended normally, so it is no longer taken for a killed app.
    /// </summary>
    public void RemoveLifeFromLose()
    {
        if (m_IsFirstSwapComplete)
        {
            PlayerPrefs.SetInt(PLAYER_PREFS_M3_GAME_PAUSED_AND_USER_KILL_APP, 0);
            Profile.GetProfileModel.life_count--;
            Profile.UpdateProfile();
            Profile.onEditLifeCount?.Invoke();
        }
    }

    /// <summary>
    /// Only after a first swap: clears the kill flag and lowers the restart counter, clamped at
    /// zero, so 1 becomes 0 and 0 stays 0.
    /// </summary>
    private void AddOneLifeAferWin()
    {
        if (m_IsFirstSwapComplete)
        {
            PlayerPrefs.SetInt(PLAYER_PREFS_M3_GAME_PAUSED_AND_USER_KILL_APP, 0);
            int currentValueLifePref = PlayerPrefs.GetInt(LevelDescription.PLAYER_PREFS_RESTART_CURRENT_LEVEL, 0);
            currentValueLifePref--;
            currentValueLifePref = currentValueLifePref >= 0 ? currentValueLifePref : 0;
            PlayerPrefs.SetInt(LevelDescription.PLAYER_PREFS_RESTART_CURRENT_LEVEL, currentValueLifePref);
        }
    }

    /// <summary>
    /// Event progress is reset only when a move was made in a three-step event level.
    /// </summary>
    public void ResetGameEventThreeStepProgress()
    {
        if (m_IsFirstSwapComplete && LevelDescription.Instance.IsLevelGameEventThreeStep())
        {
            GameEventThreeStepsManager.ResetGameEventThreeStepsLevelProgress();
        }
    }
    public bool IsPlayerCompleteFirstMove()
    {
        return m_IsFirstSwapComplete;
    }

    /// <summary>
    /// Each combined booster key still set in PlayerPrefs is refunded once to the profile and
    /// cleared, so leaving before the first swap costs nothing.
    /// </summary>
    private void ReturnPurchasedBooster()
    {
        string key = eBooster.booster_Combo_S_M.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            Profile.EditCountBooster(eBooster.booster_Combo_S_M, 1);
            PlayerPrefs.SetInt(key, 0);
        }
        key = eBooster.booster_Combo_XXL.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            Profile.EditCountBooster(eBooster.booster_Combo_XXL, 1);
            PlayerPrefs.SetInt(key, 0);
        }
        key = eBooster.booster_Combo_L_XXL.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            Profile.EditCountBooster(eBooster.booster_Combo_L_XXL, 1);
            PlayerPrefs.SetInt(key, 0);
        }
    }

    /// <summary>
    /// The first swap consumes the combined booster keys by clearing them without a refund.
    /// </summary>
    private void ResetPurchasedBoosterForFirstMove()
    {
        string key = eBooster.booster_Combo_S_M.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            PlayerPrefs.SetInt(key, 0);
        }
        key = eBooster.booster_Combo_XXL.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            PlayerPrefs.SetInt(key, 0);
        }
        key = eBooster.booster_Combo_L_XXL.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            PlayerPrefs.SetInt(key, 0);
        }
    }

    /// <summary>
    /// The key must be a name in eBooster, otherwise Enum.Parse throws; the booster is refunded
    /// once and its key cleared.
    /// </summary>
    private void ReturnBoosterIfCantGenerate(string key)
    {
        Profile.EditCountBooster(((eBooster)Enum.Parse(typeof(eBooster), key)), 1);
        PlayerPrefs.SetInt(key, 0);
    }

    /// <summary>
    /// Turns purchased booster keys into a queue of combo item types. Each combined booster is
    /// added only while the queue is shorter than the number of free cells and is refunded
    /// otherwise; single-type keys add as many items as their stored count and are then cleared.
    /// </summary>
    private void TryGeneratePurchasedBoosterOnGameBoard()
    {
        List<GameBoardCell> allCellSimpleItemList = GameBoard.GetGameBoardCellsWithSimpleItemAndNeightbourSimpleItemAndWithOutMark();
        List<ItemType> purchasedBoosterTypeList = new List<ItemType>();
        string key = eBooster.booster_Combo_S_M.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            // The check runs before adding, so one free cell still admits the two-item S_M pair;
            // the coroutine trims the excess later.
            if (purchasedBoosterTypeList.Count < allCellSimpleItemList.Count)
            {
                purchasedBoosterTypeList.Add(ItemType.ITEM_COMBO_S);
                purchasedBoosterTypeList.Add(ItemType.ITEM_COMBO_M);
            }
            else
            {
                ReturnBoosterIfCantGenerate(key);
            }
        }
        // The combined keys stay set here; ResetPurchasedBoosterForFirstMove clears them on the
        // first swap, and ReturnPurchasedBooster refunds them if the level is left before that.
        key = eBooster.booster_Combo_XXL.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            if (purchasedBoosterTypeList.Count < allCellSimpleItemList.Count)
            {
                purchasedBoosterTypeList.Add(ItemType.ITEM_COMBO_CHARGED);
            }
            else
            {
                ReturnBoosterIfCantGenerate(key);
            }
        }
        key = eBooster.booster_Combo_L_XXL.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            if (purchasedBoosterTypeList.Count < allCellSimpleItemList.Count)
            {
                purchasedBoosterTypeList.Add(ItemType.ITEM_COMBO_L);
                purchasedBoosterTypeList.Add(ItemType.ITEM_COMBO_CHARGED);
            }
            else
            {
                ReturnBoosterIfCantGenerate(key);
            }
        }
        key = eBooster.booster_Combo_S.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            int count = PlayerPrefs.GetInt(key, 0);
            for (int i = 0; i < count; i++)
            {
                purchasedBoosterTypeList.Add(ItemType.ITEM_COMBO_S);
            }
            PlayerPrefs.SetInt(key, 0);
        }
        key = eBooster.booster_Combo_M.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            int count = PlayerPrefs.GetInt(key, 0);
            for (int i = 0; i < count; i++)
            {
                purchasedBoosterTypeList.Add(ItemType.ITEM_COMBO_M);
            }
            PlayerPrefs.SetInt(key, 0);
        }
        key = eBooster.booster_Combo_L.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            int count = PlayerPrefs.GetInt(key, 0);
            for (int i = 0; i < count; i++)
            {
                purchasedBoosterTypeList.Add(ItemType.ITEM_COMBO_L);
            }
            PlayerPrefs.SetInt(key, 0);
        }
        key = eBooster.booster_Combo_XL.ToString();
        if (PlayerPrefs.GetInt(key, 0) > 0)
        {
            int count = PlayerPrefs.GetInt(key, 0);
            for (int i = 0; i < count; i++)
            {
                purchasedBoosterTypeList.Add(ItemType.ITEM_COMBO_XL);
            }
            PlayerPrefs.SetInt(key, 0);
        }
        // With nothing queued, play or the tutorial starts at once instead of going through the
        // coroutine.
        if (purchasedBoosterTypeList.Count > 0)
        {
            StartCoroutine(TryGeneratePurchasedBoosterCoroutine(purchasedBoosterTypeList));
        }
        else
        {
            PlayGameOrPlayTutorial();
        }
    }

    /// <summary>
    /// Drops items from the end of the queue until it fits the free cells, then places them in
    /// queue order into random cells, removing each used cell. For example, 3 queued and 2 cells
    /// places 2 items over 0.8 seconds.
    /// </summary>
    private IEnumerator TryGeneratePurchasedBoosterCoroutine(List<ItemType> purchasedBoosterTypeList)
    {
        List<GameBoardCell> gameBoardCellsWithSimpleItemList = GameBoard.GetGameBoardCellsWithSimpleItemAndNeightbourSimpleItemAndWithOutMark();
        if (gameBoardCellsWithSimpleItemList.Count < purchasedBoosterTypeList.Count)
        {
            while (gameBoardCellsWithSimpleItemList.Count < purchasedBoosterTypeList.Count)
            {
                purchasedBoosterTypeList.RemoveAt(purchasedBoosterTypeList.Count - 1);
            }
        }
        while (purchasedBoosterTypeList.Count > 0)
        {
            // The cell is removed after use, so no cell receives two combo items.
            int idx = UnityEngine.Random.Range(0, gameBoardCellsWithSimpleItemList.Count);
            GameBoard.CreateComboItem(gameBoardCellsWithSimpleItemList[idx], purchasedBoosterTypeList[0]);
            purchasedBoosterTypeList.RemoveAt(0);
            gameBoardCellsWithSimpleItemList.RemoveAt(idx);
            yield return new WaitForSeconds(TIME_DELAY_BETWEEN_GENERATE_COMBO_ITEM_ON_LEVEL_START);
        }
        PlayGameOrPlayTutorial();
    }

    public void HideUIFromReward(RectTransform transformFinishPoint)
    {
        GameObject fleingPiece = SimplePool.Spawn(Instance.GamePieceInstance.GetFlyingPieceAttemptOpenRewardPrefab(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
        FlyingPieceAttemptOpenReward flyingAttemptOpenReward = fleingPiece.GetComponent<FlyingPieceAttemptOpenReward>();
        // The reward piece starts from the UI slot for the current free-attempt count, for example
        // slot 2 for three attempts, and the board and HUD are hidden at the same time.
        flyingAttemptOpenReward.Init(m_Match3TransformUIReward[ShellRewardManager.FreeAttemptOpenReward - 1], transformFinishPoint, Instance.GamePieceInstance.GetAttemptOpenRewardSprite(ShellRewardManager.FreeAttemptOpenReward - 1));
        HideMatch3UIAndGameBoard();
    }

    public void HideMatch3UIAndGameBoard()
    {
        TestHideGameBoard();
        m_Match3HUD.HideUI(TIME_FADE_UI_AND_GAMEBOARD);
        m_Match3HUD.gameObject.GetComponent<CanvasGroup>().DOFade(0.0f, TIME_FADE_UI_AND_GAMEBOARD).SetEase(Ease.InOutBack);
    }

    /// <summary>
    /// Slides the board up by twenty cells over the fade time, in step with the HUD fade.
    /// </summary>
    private void TestHideGameBoard()
    {
        Transform transformGameBoard = GameBoard.gameObject.transform;
        transformGameBoard.DOLocalMove(new Vector3(transformGameBoard.localPosition.x, transformGameBoard.localPosition.y + GameBoardCell.CELL_SIZE * 20f, transformGameBoard.localPosition.z), TIME_FADE_UI_AND_GAMEBOARD).SetEase(Ease.InOutBack);
    }

    /// <summary>
    /// Closing from the PurchaseBoosters state resumes play; closing during RestartIntro brings the
    /// intro window back.
    /// </summary>
    public void CloseMatch3PurchaseBoosterWindow()
    {
        if (GameState == State.PurchaseBoosters)
        {
            SetGameState(State.Playing);
        }
        else if (GameState == State.RestartIntro)
        {
            UnityPoolManager.Instance.Pop(LoadWindowManager.eLoadCommonWindow.WindowMatch3Intro.ToString());
        }
    }

    /// <summary>
    /// Stores a passive timed reward for the board's path target, tagged with current_level minus
    /// one; path target types that are not listed store nothing.
    /// </summary>
    public void SavePathTargetToDatabase()
    {
        Model.ModelRewardWithTime savePathTarget = new Model.ModelRewardWithTime();
        savePathTarget.StatusReward = eStatusRewardWithTime.passive;
        switch (GameBoard.PathTargetType)
        {
            case PathTargetType.PATH_TARGET_S:
                savePathTarget.DelayedRewardType = eRewardTypeWithTime.eReward_chest_s;
                // After OpenAndSaveNextLevel has raised current_level, minus one gives the level
                // just won.
                savePathTarget.afterMatch3Level = Profile.GetProfileModel.current_level - 1;
                RewardRequest.CreateRewardWithTime(savePathTarget);
                break;
            case PathTargetType.PATH_TARGET_M:
                savePathTarget.DelayedRewardType = eRewardTypeWithTime.eReward_chest_m;
                savePathTarget.afterMatch3Level = Profile.GetProfileModel.current_level - 1;
                RewardRequest.CreateRewardWithTime(savePathTarget);
                break;
            case PathTargetType.PATH_TARGET_L:
                savePathTarget.DelayedRewardType = eRewardTypeWithTime.eReward_chest_l;
                savePathTarget.afterMatch3Level = Profile.GetProfileModel.current_level - 1;
                RewardRequest.CreateRewardWithTime(savePathTarget);
                break;
            case PathTargetType.PATH_TARGET_XL:
                savePathTarget.DelayedRewardType = eRewardTypeWithTime.eReward_chest_xl;
                savePathTarget.afterMatch3Level = Profile.GetProfileModel.current_level - 1;
                RewardRequest.CreateRewardWithTime(savePathTarget);
                break;
            case PathTargetType.PATH_TARGET_XXL:
                savePathTarget.DelayedRewardType = eRewardTypeWithTime.eReward_chest_xxl;
                savePathTarget.afterMatch3Level = Profile.GetProfileModel.current_level - 1;
                RewardRequest.CreateRewardWithTime(savePathTarget);
                break;
            case PathTargetType.PATH_TARGET_HARD_CURRENCY:
                savePathTarget.DelayedRewardType = eRewardTypeWithTime.eReward_hard_currency;
                savePathTarget.afterMatch3Level = Profile.GetProfileModel.current_level - 1;
                RewardRequest.CreateRewardWithTime(savePathTarget);
                break;
            default:
                break;
        }
    }

    public ViewMatch3Tutorial GetViewMatch3Tutorial()
    {
        return m_ViewMatch3Tutorial;
    }

    public void SetIsNeedUpdateGameBoard(bool value)
    {
        IsNeedUpdateGameBoard = value;
    }

    public void AddExtraMovesFromItemExtraMove(int countExtraMoves)
    {
        MoveLimit = MoveLimit + countExtraMoves;
        WrapperUISound.Instance.PlaySound_AddMoves();
    }

    /// <summary>
    /// Each piece starting starts the loop sound and each piece landing stops it, so overlapping
    /// flights share a single loop.
    /// </summary>
    public void AddFlyingPieceExtraMovesToUI(FlyingPieceExtraMoveToUI flyingPiece)
    {
        PlayOrStopPlaySoundFlyingExtraMoveToUI(true);
        m_FlyingPieceExtraMoveToUIList.Add(flyingPiece);
    }

    public void RemoveFlyingPieceExtraMovesToUI(FlyingPieceExtraMoveToUI flyingPiece)
    {
        PlayOrStopPlaySoundFlyingExtraMoveToUI(false);
        m_FlyingPieceExtraMoveToUIList.Remove(flyingPiece);
    }

    private void PlayOrStopPlaySoundFlyingExtraMoveToUI(bool playSound)
    {
        if (playSound)
        {
            WrapperMatch3Sound.Instance.PlayLoopSound_GoalFly();
        }
        else
        {
            WrapperMatch3Sound.Instance.StopPlayLoopSound_GoalFly();
        }
    }

    /// <summary>
    /// Resets the timer that TryShowCongrats is compared against, so the next congrats waits the
    /// full delay.
    /// </summary>
    public void ShowTritoCongrats()
    {
        m_TritoCongratsLastTime = 0.0f;
        m_Match3HUD.ShowTritoCongrats();
    }
    /// <summary>
    /// Same test as CheckVictory, but with no side effects.
    /// </summary>
    public bool IsAllVictoryConditionComplete()
    {
        for (int i = 0; i < m_Match3VictoryCondition.Count; i++)
        {
            if (!m_Match3VictoryCondition[i].IsConditionComplete())
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Only type value 3 while the marathon event is active scores a point, shows the congrats and
    /// sends a piece to its UI slot.
    /// </summary>
    public void AddDestroyItemForGameEventMarathone(int type, Transform transformFrom)
    {
        if (type == 3 && GameEventManager.Instance.IsGameEventActive(GameEventType.MARATHON))
        {
            GameEventMarathonPointsCount++;
            m_Match3HUD.ShowShimpCongrats();
            GameObject fleingPiece = SimplePool.Spawn(GamePieceInstance.GetFlyingPieceToShrimpCongratsUIPrefab(), Vector3.zero, Quaternion.identity, Instance.GamePoolTransform);
            FlyingPieceToShrimpCongratsUI flyingCongrats = fleingPiece.GetComponent<FlyingPieceToShrimpCongratsUI>();
            flyingCongrats.Init(transformFrom, GetRectTransformShrimpCongratsUI());
        }
    }
    public void ShrimpCongratsDeactivate()
    {
        m_Match3HUD.DeactivateShimpCongrats();
    }

    public static void ResetMarathonPointsCount()
    {
        GameEventMarathonPointsCount = 0;
    }

    internal void UpdateBigBlockBossSliderUI(float value)
    {
        if(m_Match3HUD != null)
        {
            m_Match3HUD.UpdateBigBlockBossSliderUI(value);
        }
    }

    public void AddFlyingPieceToBlockBigBossUI(FlyingPieceToBlockBigBossUI piece)
    {
        m_FlyingPieceBlockBigBossList.Add(piece);
    }

    public void RemoveFlyingPieceToBlockBigBossUI(FlyingPieceToBlockBigBossUI piece)
    {
        m_FlyingPieceBlockBigBossList.Remove(piece);
    }

    /// <summary>
    /// Extra-move pieces are not included in this check.
    /// </summary>
    public bool IsFlyingPieceEmpty()
    {
        return (m_FlyingPieceBlockBigBossList.Count == 0 && m_FlyingPieceToVictoryConditionUIList.Count == 0);
    }
}

/// <summary>
/// Состояния игры
/// </summary>
public enum State
{
    /// <summary>
    /// As the first value, Idle is what a new manager holds before Start assigns a state.
    /// </summary>
    Idle,
    /// <summary>
    /// Инициализция игры
    /// </summary>
    InitGame,
    /// <summary>
    /// Состояние показа смены области
    /// </summary>
    Intro,
    /// <summary>
    /// Игровое состояние в котором пользователь предстоит делать ходы или выбирать бустер
    /// </summary>
    PurchaseBoosters,
    /// <summary>
    /// Places purchased combo items, then hands over to Tutorial or Playing.
    /// </summary>
    GeneratePurchasedBooster,

    /// <summary>
    /// The state where swaps and the shiny and hint timers run.
    /// </summary>
    Playing,
    /// <summary>
    /// Entering Pause has no side effect in the GameState setter.
    /// </summary>
    Pause,

    /// <summary>
    /// Состояние перед состоянием закончать игру Lose
    /// </summary>
    PreLose,
    /// <summary>
    /// Состояние проигришаб, последний шанс
    /// </summary>
    Lose,
    /// <summary>
    /// Состояние перед состоянием закончать игру Win
    /// </summary>
    PreWin,
    /// <summary>
    /// Состояние победы уровня в котором необходимо показать UI и написать определённые данные
    /// </summary>
    Win,
    /// <summary>
    /// Состояние в котором не осталось ходов для взаимодействия с полем и нужно сделать их перемешку, песочные часы?, 
    /// </summary>
    Reshuffle,


    /// <summary>
    /// Состояние перед ходом ReleaseAI
    /// </summary>
    PreReleaseAI,


    /// <summary>
    /// Состояние после завершения игры, также указано та куда отправляемся
    /// </summary>
    ExitGame,
    /// <summary>
    /// Состояние выбора бустера хамер, для того чтоб начать игру, этот бустер бесплатный один из двух
    /// </summary>
    BoosterHammer,
    /// <summary>
    /// Состояние выбора бустера заменить фрукт
    /// </summary>
    BoosterChange,

    Editor,
    /// <summary>
    /// Swaps are allowed in this state regardless of moves, and Update checks tutorial steps once
    /// the board settles.
    /// </summary>
    Tutorial,
    /// <summary>
    /// Board updates run and GameBoard.UpdatePreReward is called every frame.
    /// </summary>
    PreReward,
    /// <summary>
    /// Opens the reward window and creates the ShellRewardManager used by the attempt methods.
    /// </summary>
    Reward,
    DebugUpdate,
    /// <summary>
    /// Состояние для перезапуска уровня редактора, только для редактора
    /// </summary>
    RestartFromEditor,
    /// <summary>
    /// Состояние перезапуска игрового состояния, перед показам окна, если пользователь пытается выйти из уровня
    /// </summary>
    RestartFromContinueGame,
    /// <summary>
    /// Состояние перезапуска типо перезахода на игровой экран
    /// </summary>
    RestartIntro,
}
