/*
 * Builds and runs the cell grid of a match-three level. Init copies spawn, victory and boss
 * settings from LevelDescription, creates a 12 by 9 array of cells, then places treasures, big
 * blocks, portal links, borders and the walker path, and finally picks mechanics by game type and
 * fills the board. Each frame SyncUpdate ticks explosion distortions and every existing cell; once
 * the board is stable it either arms the delayed hint or asks Match3Manager for a reshuffle.
 * Per-turn hooks spread occupant blocks and tile covers, rotate blocks and move travelers.
 * Counters for matches, combo destructions and flying pieces tell the congratulations, charged
 * booster and pre-reward phases when to act, and many helpers scan the grid column by column to
 * collect candidate cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed phases (hint delay, pre-reward destroy and generate, charged item placement) run as
/// coroutines on this component, so they only advance while its GameObject is active.
/// </summary>
public class GameBoard : MonoBehaviour {
	
	/// <summary>
	/// Fixed bounds for every grid scan and for the cell array. GenerateCells creates an object in
	/// every slot, and IsCell rejects slots whose IsExistCell is false, so a level's shape lives in
	/// the cells rather than in these sizes.
	/// </summary>
	public static readonly int MAX_COLUMN = 12;
	public static readonly int MAX_ROW = 9;

	public static readonly int MAX_INGREDIENT_PERCENT_CHANCE = 100;
	public static readonly int MAX_ITEM_EXPLOSION_PERCENT_CHANCE = 100;
	
	/// <summary>
	/// Static, so the counts are shared by every GameBoard and persist between levels until
	/// InitGameBoardParams sets them back to zero; CanGenerateIngredient and
	/// CanGenerateItemExplosion compare them with the per-level maximums.
	/// </summary>
	public static int CURRENT_COUNT_INGREDIENTS_ON_GAMEBOARD = 0;
	public static int CURRENT_COUNT_ITEM_EXPLOSION_ON_GAMEBOARD = 0;

	/// <summary>
	/// Seconds a stable board with a possible move must wait before FindBestCombinationCoroutine
	/// shows the hint.
	/// </summary>
	private readonly float TIME_DEALY_SHOW_HINT = 10f;

	/// <summary>
	/// Pause between two combo items destroyed during the pre-reward phase; the next value is the
	/// pause between two combo items generated from leftover moves.
	/// </summary>
	private readonly float TIME_DELAY_FOR_DESTROY_COMBO_ITEM = 0.2f;
	private readonly float TIME_DELAY_FOR_CREATE_COMBO_ITEM = 0.23f;
	private readonly int TOTAL_PERCENT_GENERATE_COMBO_ITEM_FROM_PRE_REWARD = 100;// = 100%
	private readonly int MAX_PERCENT_GENERATE_COMBO_ITEM_FROM_PRE_REWARD_DEPENDING_ON_THE_GAMEBOARD = 20;// = 20% depend on the count cells on the gameboard

	/// <summary>
	/// TryShowCongrats needs at least this many matches before it shows anything, and the excess
	/// over it becomes the congratulation index.
	/// </summary>
	private static readonly int MIN_MATCH_COUNT_FOR_SHOW_CONGRATS = 5;

	private const float TIME_DELAY_CONGRATS = 1.1f;

	/// <summary>
	/// Duration of one shiny sweep; half of it is also the per-diagonal delay step in
	/// ShowShinyEffect and the ingredient and gold hints.
	/// </summary>
	private const float TIME_ITEM_SHINY = 0.3f;

	/// <summary>
	/// Indexed [column, row]. Row 0 is the top row: CreateCell lowers y as row grows, and the
	/// neighbour helpers treat row - 1 as up.
	/// </summary>
	private GameBoardCell[,] m_GameBoardCell;

	private List<GameBoardPiece> m_BlockOccupantList;
	private List<GameBoardPiece> m_UnmovableRotationBlockList;
	private List<GameBoardPiece> m_BlockGroupList;
	/// <summary>
	/// Pieces already registered during the current turn by IsGameBoardPiecePreDestroyed; cleared
	/// at the start of a turn when any traveler, occupant block or tile cover exists.
	/// </summary>
	private List<GameBoardPiece> m_PreDestroyedGameBoardPieceList;
	
	/// <summary>
	/// Live distortions. UpdateExplosionForceEffect drops an entry once its Update returns false,
	/// and while any entry remains IsGameBoardStable reports false.
	/// </summary>
	public List<ExplosionForceEffect> m_ExplosionForceEffectList;
	
	private List<TravelerCover> m_TravelerCoverList;
	private List<TileBlock> m_TileOccupantCoverList;
	
	private List<IngredientSpawnCondition> m_IngredientSpawnConditionList;
	
	/// <summary>
	/// Item types currently being cleared by a charged combo item. As a List it can hold a type
	/// twice, and each Remove drops only one occurrence, so adds and removes must pair up.
	/// </summary>
	private List<int> m_TypeItemForDestroyByComboItemCharged;
	
	private int m_PlayerTurnCounter;
	
	/// <summary>
	/// Number of combo items destroyed this turn, used as the index into
	/// ComboItem.CHARGED_COMBO_BOOSTER_KOEF_ARRAY and clamped to its last index.
	/// </summary>
	private int m_CounterComboItemDestroyForOnePlayerTurn;
	/// <summary>
	/// Running sum of fill values from this turn's combo destructions; each new destruction
	/// multiplies this sum by the current coefficient.
	/// </summary>
	private float m_ChargedFillValueCounterForOnePlayerTurn;
	private Coroutine m_GenerateComboItemChargedCoroutine;
	
	private int m_CounterForMatchesForOnePlayerTurn;
	
	/// <summary>
	/// Charged items requested but not yet placed. TryCreateComboItemCharged adds one per call and
	/// CreateChargedItem subtracts one per placement; CreateChargedItemCoroutine loops until it
	/// reaches zero.
	/// </summary>
	private int m_CounterGenerateComboItemCharged;
	
	private Coroutine m_HintFindBestCombinationCoroutine;
	
	/// <summary>
	/// Set by ResetFindPossibleCombination; SyncUpdate clears it only after SwapAI finds at least
	/// one possible move on a stable board.
	/// </summary>
	private bool m_IsNeedFindPossibleCombination;
	
	/// <summary>
	/// Cells currently drawing a hint, so DestroyCurrentHint can reset each of them before a new
	/// hint is shown.
	/// </summary>
	private List<GameBoardCell> m_HintCellsList;
	
	/// <summary>
	/// Number of combo items the next generation run will create; written by
	/// GenerateComboItemOnGameBoardFromPreReward just before its coroutine starts.
	/// </summary>
	private int m_MaxCountGenerateComboItemFromPreReward;
	
	/// <summary>
	/// Handle of whichever pre-reward coroutine is running, destroy or generate. While it is
	/// non-null UpdatePreReward starts nothing new.
	/// </summary>
	private Coroutine m_GenerateAndDestoyComboItemFromPreRewardCoroutine;
	
	/// <summary>
	/// Flying pieces launched from leftover moves that have not yet landed;
	/// CreateComboItemFromMoves decrements it, and the generation coroutine waits until it reaches
	/// zero.
	/// </summary>
	private int m_CounterFlyingPieceGenerateComboItemFromMoveLimit;

	/// <summary>
	/// Reward progress pieces in flight: incremented when one is spawned in
	/// AddComboItemDestroyCounterForOnePlayerTurn and decremented in ChangeRewardProgress. The
	/// switch to the Reward state waits until it is zero or below.
	/// </summary>
	private int m_CounterFlyingPieceChargeRewardProgressFromDestroyCombo;

	/// <summary>
	/// Running total passed to Match3Manager.ChangeRewardProgress; it grows by one per landed
	/// reward piece and restarts at zero in InitRewardProgress.
	/// </summary>
	private float m_TotalCountDestoyedBoosterInRewardProgress;

    private Coroutine m_CongratsCoroutine;
	
	/// <summary>
	/// Matches counted since the last stable board in the playing state; TryShowCongrats reads and
	/// then zeroes it.
	/// </summary>
	private int m_CounterForMatchesCongrats;

	/// <summary>
	/// Walker path cells in path order, the walker's start first. GetCurrentHintWalkerPathListCells
	/// trims it from the front as the walker advances.
	/// </summary>
	private List<GameBoardCell> m_HintWalkerPathListCells;


    public int StartMoveLimit {
		get;
		protected set;
	}

	public int AdditionalChargeSpeed {
		get;
		protected set;
	}

	public LevelDifficultType LevelDifficult {
		get;
		protected set;
	}

	public int IngredientChance {
		get;
		protected set;
	}

	public int MaxIngredientCount {
		get;
		protected set;
	}

	public int ItemExplosionChance {
		get;
		protected set;
	}

	public int MaxItemExplosionCount {
		get;
		protected set;
	}

	public PathTargetType PathTargetType {
		get;
		protected set;
	}

	public List<ItemProbabilityData> GameSpawnItems {
		get;
		protected set;
	}

	public List<BossData> BossData {
		get;
		protected set;
	}

	/// <summary>
	/// Reads only the first boss entry; with no bosses it reports 100. The setter discards the
	/// value, so this can only change through BossData.
	/// </summary>
	public int BossDataLife {
		get {
			if( this.BossData.Count>0 ){
				return this.BossData[0].lifeBoss;
			}

			return 100;
		}
		protected set {	}
	}

	/// <summary>
	/// Same rule as BossDataLife: first boss entry's type, ITEM_1 when the level has no boss, and
	/// assignments are discarded.
	/// </summary>
	public ItemType BossDataItemType
    {
		get
		{
			if (this.BossData.Count > 0)
			{
				return this.BossData[0].type;
			}

			return ItemType.ITEM_1;
		}
		protected set { }
	}


    public List<ItemProbabilityData> GameSpawnItemsForGame {
		get;
		protected set;
	}

	public List<int> GameSpawnSimpleItemTypes {
		get;
		protected set;
	}

	public List<IngredientProbabilityData> GameSpawnIngredients {
		get;
		protected set;
	}

	public List<ItemExplosionProbabilityData> GameSpawnItemExplosion {
		get;
		protected set;
	}

	public List<VictoryData> GameVictoryData {
		get;
		protected set;
	}
		
	public GameBoardMechanics Mechanics {
		get;
		private set;
	}

	public SwapAI SwapAI {
		get;
		private set;
	}

	/// <summary>
	/// The four occupy flags work in pairs per turn: the "IsNeedCheck" flag says a hit on an
	/// occupant or cover must still be looked for, and the "IsCan" flag says spreading is still
	/// allowed. ResetCheckCanOccupyNeightbourCellInThisPlayerTurn arms them and
	/// TryOccupateNeightbourCell consumes them.
	/// </summary>
	private bool IsCanOccupyNeightbourCellInThisPlayerTurn {
		get;
		set;
	}

	public bool IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn {
		get;
		private set;
	}

	public bool IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn {
		get;
		private set;
	}

	private bool IsCanOccupyTileNeightbourCellInThisPlayerTurn {
		get;
		set;
	}

	/// <summary>
	/// True while any traveler cover is registered through AddTraveler; the setter has no effect.
	/// </summary>
	public bool IsTravelerOnGameboard {
		get {
			return m_TravelerCoverList.Count > 0;
		}
		private set	{ }
	}

	protected Item ItemPathWalker {
		get;
		set;
	}

	protected Item ItemPathTarget {
		get;
		set;
	}

	protected PathTargetShine PathTargetShine {
		get;
		set;
	}

	public GameBoardPath StartPointItemWalkerPath {
		get;
		private set;
	}

	public GameBoardPath FinishPointItemWalkerPath {
		get;
		private set;
	}

	public bool IsCanGenerateComboItemFromPreReward {
		get;
		private set;
	}

	public PointItemMarker PointItemMarker {
		get;
		private set;
	}

	/// <summary>
	/// Step order matters: level settings are copied first, InitGameBoardParams needs
	/// GameSpawnIngredients, cells must exist before treasures, big blocks, portals and borders are
	/// looked up by coordinates, and the walker path is placed after the board is filled.
	/// </summary>
	public virtual void Init() {
		this.StartMoveLimit = LevelDescription.Instance.MoveLimit;
		this.AdditionalChargeSpeed = LevelDescription.Instance.AdditionalChargeSpeed;
		this.LevelDifficult = LevelDescription.Instance.LevelDifficult;
		this.IngredientChance = LevelDescription.Instance.IngredientChance;
		this.MaxIngredientCount = LevelDescription.Instance.MaxIngredientCount;
		this.ItemExplosionChance = LevelDescription.Instance.ItemExplosionChance;
		this.MaxItemExplosionCount = LevelDescription.Instance.MaxItemExplosionCount;
		this.PathTargetType = LevelDescription.Instance.PathTargetType;
		this.GameSpawnItems = LevelDescription.Instance.GetSpawnItemsProbabilityData();
		// Reads GameSpawnItems, so it must stay after the line above that assigns it.
		this.GameSpawnItemsForGame = GetGameSpawnItemsForGame();
		this.GameSpawnSimpleItemTypes = LevelDescription.Instance.GetSimpleSpawnItemsType();
		this.BossData = LevelDescription.Instance.GetBossData();
		// Clears the static big boss reference left from any previous level before new cells can
		// register one.
		BlockBigBoss.BLOCK_BIG_BOSS = null;
		// Must be assigned before InitGameBoardParams, because FillIngredientSpawnCondition reads
		// the ingredient probabilities from it.
		this.GameSpawnIngredients = LevelDescription.Instance.GetSpawnIngredientsProbabilityData();
		this.GameSpawnItemExplosion = LevelDescription.Instance.GetSpawnItemExplosionProbabilityData();
		this.GameVictoryData = LevelDescription.Instance.GetVictoryData();
		IsCanOccupyNeightbourCellInThisPlayerTurn = true;
		IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn = true;
		IsCanOccupyTileNeightbourCellInThisPlayerTurn = true;
		IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn = true;
		// Resets counters and recreates every list, so calling Init again starts with empty block,
		// traveler, hint and effect collections.
		InitGameBoardParams();
		CreatePointItemMarker();
		GenerateCells();
		CreateTreasure();
		CreateBigBlocks();
		LinkPortals();
		CreateBorders();

		// Only SWAP creates Mechanics and SwapAI; for CHAIN both stay unset.
		switch (LevelDescription.Instance.GameType){
			case GameType.SWAP:
				Mechanics = new SwapMechanicsTritos();
				SwapAI = new SwapAI();
				break;
			case GameType.CHAIN:
				break;
			default:
				Debug.LogError ("=== GameBoard.cs not fount GameType Mechanics ====");
				break;
		}
		
		// In the editor the board is left unfilled so only the level layout shows.
		if (!Match3Manager.Instance.IsEditor) {
			Mechanics.FillGameBoard ();
		}
		
		// Runs after filling because creating the walker and target clears their cells and
		// overwrites whatever the fill placed there.
		CreatePathAndItemWalkerAndItemTarget();
		
		// Clears a static hint reference that could otherwise point to an item from the previous
		// level.
		Item.HINT_ITEM_CANT_MOVE_TO_DIRECTION = null;
	}

	/// <summary>
	/// Converts a world position to a cell by shifting to the board's top-left corner: x grows to
	/// the right, y grows downward. For illustration, with CELL_SIZE 1 and the board at the origin,
	/// input (0.5, 1.2) gives local x 6.5 and local y 3.3, so column 6, row 3.
	/// </summary>
	public GameBoardCell GetCellByPostion(Vector3 inputPosition) {
		float x = inputPosition.x - transform.position.x;
		float y = inputPosition.y - transform.position.y;

		float localPosXonGameBoard = x + (MAX_COLUMN * 0.5f) * GameBoardCell.CELL_SIZE;
		float localPosYinGameBoard = (+MAX_ROW * 0.5f) * GameBoardCell.CELL_SIZE - y;
		
		// Checked before the cast because (int) truncates toward zero, so a local value of -0.5
		// would otherwise become index 0 and wrongly hit the first column or row.
		if (localPosXonGameBoard < 0 || localPosYinGameBoard < 0) {
			return null;
		}
		
		int column = (int) (localPosXonGameBoard / GameBoardCell.CELL_SIZE);
		int row = (int) (localPosYinGameBoard / GameBoardCell.CELL_SIZE);
		
		// Positions past the right or bottom edge give an index of 12 or more columns or 9 or more
		// rows; GetCell returns null for those.
		return GetCell(column, row);
	}

	private void InitGameBoardParams() {
		m_PlayerTurnCounter = 0;
		m_CounterGenerateComboItemCharged = 0;
		CURRENT_COUNT_INGREDIENTS_ON_GAMEBOARD = 0;
		CURRENT_COUNT_ITEM_EXPLOSION_ON_GAMEBOARD = 0;
		m_CounterForMatchesCongrats = 0;
		
		m_BlockOccupantList = new List<GameBoardPiece>();
		m_UnmovableRotationBlockList = new List<GameBoardPiece>();
		m_BlockGroupList = new List<GameBoardPiece>();
		m_PreDestroyedGameBoardPieceList = new List<GameBoardPiece>();
		
		m_ExplosionForceEffectList = new List<ExplosionForceEffect>();
		
		m_TravelerCoverList = new List<TravelerCover>();
		m_TileOccupantCoverList = new List<TileBlock>();
		
		m_HintCellsList = new List<GameBoardCell>();
		
		m_TypeItemForDestroyByComboItemCharged = new List<int>();
		
		m_IngredientSpawnConditionList = new List<IngredientSpawnCondition>();
		FillIngredientSpawnCondition();

        ResetCounterComboItemDestroyAndMatchesForOnePlayerTurn();
		ResetFindPossibleCombination();
	}

	/// <summary>
	/// Starts spawning on every existing cell; empty slots are skipped because GetCell returns null
	/// for them.
	/// </summary>
	public void PlayLevel() {
		for(int i = 0; i < MAX_COLUMN; i++) {
			for(int j = 0; j < MAX_ROW; j++) {
				if(GetCell(i,j) != null) {
					GetCell(i,j).StartSpawn();
				}
			}
		}
	}

	/// <summary>
	/// Called once per update by its owner. Explosion distortions are advanced first, so cells read
	/// this frame's offsets through GetExplosionForceEffect.
	/// </summary>
	public void SyncUpdate() {
		UpdateExplosionForceEffect();
        // Walks from the bottom row (MAX_ROW - 1) up to row 0, so each cell is updated before the
        // cell above it.
        for ( int boardRow = MAX_ROW - 1; boardRow >= 0; boardRow-- )
		{
			for ( int boardCol = 0; boardCol < MAX_COLUMN; boardCol++ )
			{
				if (IsCell(boardCol, boardRow))
				{
					m_GameBoardCell[boardCol, boardRow].SyncUpdate();
				}
			}
		}

		// Hint and reshuffle logic only runs in the playing state on a stable board, so moving
		// pieces never trigger a reshuffle.
		if(Match3Manager.Instance.IsPlayingState && IsGameBoardStable()){
            // The update request is dropped only when no flying piece is still on its way to the
            // board.
            if (Match3Manager.Instance.IsFlyingPieceEmpty())
            {
                Match3Manager.Instance.SetIsNeedUpdateGameBoard(false);
            }

			// Searches once per board change: a successful search clears the flag and starts the
			// hint delay, while a failed one leaves the flag set and hands over to the Reshuffle
			// state.
			if (m_IsNeedFindPossibleCombination)
			{
				if (SwapAI.CheckPossiblesCombines(false))
                {
                    m_IsNeedFindPossibleCombination = false;
                    StarDealyForShowHint();
                }
				else
				{
					Match3Manager.Instance.SetGameState(State.Reshuffle);
				}
			}
		}
    }

	/// <summary>
	/// Starts a diagonal wave: each cell's delay is (column + row) × 0.15 s, so cell (3, 2) starts
	/// at 0.75 s and cells on the same anti-diagonal flash together.
	/// </summary>
	public void ShowShinyEffect(){
		for ( int boardRow = 0; boardRow < MAX_ROW; boardRow++ ){
			for ( int boardCol = 0; boardCol < MAX_COLUMN; boardCol++ ){
				if (IsCell(boardCol, boardRow) && GetCell(boardCol, boardRow).HasContent && GetCell(boardCol, boardRow).Content.GamePieceShinyReflect != null){
					GetCell(boardCol, boardRow).Content.GamePieceShinyReflect.StartShinyReflectSprite(TIME_ITEM_SHINY,(boardCol+boardRow)*(TIME_ITEM_SHINY*0.5f));
				}
			}
		}
	}
	
	/// <summary>
	/// Runs once per victory condition, so two ingredient conditions replay the ingredient hint
	/// twice. Every branch delays by column + row to form a diagonal wave.
	/// </summary>
	public void ShowVictoryConditionHint(){
		for ( int victoryDataIdx = 0; victoryDataIdx < GameVictoryData.Count; victoryDataIdx++ ){
			switch(GameVictoryData[victoryDataIdx].type){
				case VictoryType.VICTORY_TILE:
					for ( int boardRow = 0; boardRow < MAX_ROW; boardRow++ ){
						for ( int boardCol = 0; boardCol < MAX_COLUMN; boardCol++ ){
							// Only cells that carry a tile get the tile hint; the other branches
							// address every cell that has content.
							if (IsCell(boardCol, boardRow)&&GetCell(boardCol, boardRow).Tile){
								GetCell(boardCol, boardRow).ShowVictoryConditionHintTile((boardCol+boardRow)*0.13986014f);
							}
						}
					}
				break;
				
				case VictoryType.VICTORY_ITEM_GOLD:
					for ( int boardRow = 0; boardRow < MAX_ROW; boardRow++ ){
						for ( int boardCol = 0; boardCol < MAX_COLUMN; boardCol++ ){
							if (IsCell(boardCol, boardRow)&&GetCell(boardCol, boardRow).HasContent){
								GetCell(boardCol, boardRow).ShowVictoryConditionHintItemGold((boardCol+boardRow)*(TIME_ITEM_SHINY*0.5f));
							}
						}
					}
				break;
				
				case VictoryType.VICTORY_INGREDIENT_1:
				case VictoryType.VICTORY_INGREDIENT_2:
				case VictoryType.VICTORY_INGREDIENT_3:
					for ( int boardRow = 0; boardRow < MAX_ROW; boardRow++ ){
						for ( int boardCol = 0; boardCol < MAX_COLUMN; boardCol++ ){
							if (IsCell(boardCol, boardRow) && GetCell(boardCol, boardRow).HasContent){
								GetCell(boardCol, boardRow).ShowVictoryConditionHintIngredient((boardCol+boardRow)*(TIME_ITEM_SHINY*0.5f));
							}
						}
					}
				break;										
			}
		}
	}
	
	/// <summary>
	/// Resets the pre-reward bookkeeping. Leaving IsCanGenerateComboItemFromPreReward false makes
	/// the first UpdatePreReward start the destroy phase.
	/// </summary>
	public void InitRewardProgress(){
        this.m_TotalCountDestoyedBoosterInRewardProgress = 0;

        m_CounterFlyingPieceChargeRewardProgressFromDestroyCombo = 0;
		IsCanGenerateComboItemFromPreReward = false;
        m_GenerateAndDestoyComboItemFromPreRewardCoroutine = null;
		Match3TutorialManager.Instance.CheckAndShowRewardProgressTutorial();
	}

	/// <summary>
	/// Drives the pre-reward phase on a stable board with no phase coroutine running. When
	/// generation is allowed it converts leftover moves into combo items; otherwise it destroys
	/// existing combo items one at a time until DestroyRandomComboItem decides what comes next.
	/// </summary>
	public void UpdatePreReward(){
		if(IsGameBoardStable() && m_GenerateAndDestoyComboItemFromPreRewardCoroutine == null){
			if(IsCanGenerateComboItemFromPreReward){
				GenerateComboItemOnGameBoardFromPreReward();
			} else {
				m_GenerateAndDestoyComboItemFromPreRewardCoroutine = StartCoroutine(DestroyComboItemCoroutine());
			}
		}
	}
    /// <summary>
    /// Each pass destroys one random combo item and waits 0.2 s. The loop ends once
    /// DestroyRandomComboItem sets the generate flag; the other exit is DestroyRandomComboItem
    /// stopping this coroutine through its handle.
    /// </summary>
    private IEnumerator DestroyComboItemCoroutine()
    {
		while(IsCanGenerateComboItemFromPreReward == false){
			DestroyRandomComboItem ();
			yield return new WaitForSeconds (TIME_DELAY_FOR_DESTROY_COMBO_ITEM);
		}
		StopGenerateAndDestroyComboItemCoroutine();
	}

	/// <summary>
	/// Clearing the handle is what lets UpdatePreReward start the next phase; it is cleared even
	/// when no coroutine was running.
	/// </summary>
	private void StopGenerateAndDestroyComboItemCoroutine()
    {
        if (m_GenerateAndDestoyComboItemFromPreRewardCoroutine != null)
        {
            StopCoroutine(m_GenerateAndDestoyComboItemFromPreRewardCoroutine);
        }

		m_GenerateAndDestoyComboItemFromPreRewardCoroutine = null;
	}

	/// <summary>
	/// Collects every combo item on the board and destroys one picked at random by shuffling. When
	/// none remain and the board is stable, it either enables generation from leftover moves or
	/// moves the game to the Reward state.
	/// </summary>
	private void DestroyRandomComboItem(){
		List<Item> itemList = new List<Item>();
		for ( int col = 0; col < MAX_COLUMN; col++ ){
			for ( int row = 0; row < MAX_ROW; row++ ){
				if (GetCell(col,row) != null && GetCell(col,row).HasContent && GetCell(col,row).ContentIsComboItem()){
					itemList.Add((Item)GetCell(col,row).Content);
				}
			}
		}
		
		if(itemList.Count > 0){
			itemList.Shuffle ();
			itemList [0].DestroyGamePiece (itemList [0].HostingCell, WhoDestroyMeType.PRE_REWARD, default(Direction));
		} else if(IsGameBoardStable() && !IsComboItemExistOnGameBoard()){
			// With moves left, the flag makes the next UpdatePreReward call
			// GenerateComboItemOnGameBoardFromPreReward instead of destroying.
			if(Match3Manager.Instance.MoveLimit > 0){
				IsCanGenerateComboItemFromPreReward = true; // generate random combo item from reward progress
				StopGenerateAndDestroyComboItemCoroutine ();
			} else {
				// With no moves left, waits until every reward progress piece has landed and the
				// progress bar has stopped filling; until then the coroutine keeps running and
				// this check repeats every 0.2 s.
				if(m_CounterFlyingPieceChargeRewardProgressFromDestroyCombo <= 0 && Match3Manager.Instance.IsRewardProgressFilling() == false){
					if(Match3Manager.Instance.GameState != State.Reward){
						Match3Manager.Instance.SetGameState(State.Reward);
					}
						
					StopGenerateAndDestroyComboItemCoroutine ();
				}
			}
		}
	}

	/// <summary>
	/// Caps the combo items to create at 20 % of swappable simple unmarked cells (integer division
	/// by 100 / 20 = 5) and at the moves left.
	/// </summary>
	private void GenerateComboItemOnGameBoardFromPreReward(){
		int gameBoardCellWithSimpleItemCount = GetGameBoardCellsWithSwappedSimpleItemAndWithOutMark().Count;
		// = count / (100 / 20) = 20% of the cells
		int maxComnoItemValue = gameBoardCellWithSimpleItemCount / (TOTAL_PERCENT_GENERATE_COMBO_ITEM_FROM_PRE_REWARD / MAX_PERCENT_GENERATE_COMBO_ITEM_FROM_PRE_REWARD_DEPENDING_ON_THE_GAMEBOARD);
		
		// Example: 37 qualifying cells give 37 / 5 = 7; with 4 moves left the cap is 4, with 10
		// moves left it is 7. Fewer than 5 cells gives 0, and the coroutine then creates nothing.
		m_MaxCountGenerateComboItemFromPreReward = Match3Manager.Instance.MoveLimit < maxComnoItemValue ? Match3Manager.Instance.MoveLimit : maxComnoItemValue;
		// check the condition if we cant insert all combo items because less steps we have
		m_GenerateAndDestoyComboItemFromPreRewardCoroutine = StartCoroutine(GenerateComboItemOnGameBoardFromPreRewardCoroutine());
	}

	/// <summary>
	/// Re-collects candidate cells. It picks a random cell, launches a flying piece to it, removes
	/// that cell so it is never picked twice, and spends one move per item, with 0.23 s between
	/// launches.
	/// </summary>
	private IEnumerator GenerateComboItemOnGameBoardFromPreRewardCoroutine(){
		List<GameBoardCell> gameBoardCellWithSimpleItemList = GetGameBoardCellsWithSwappedSimpleItemAndWithOutMark();
		int counterHowMuchNeedGenerateComboItem = m_MaxCountGenerateComboItemFromPreReward;

		m_CounterFlyingPieceGenerateComboItemFromMoveLimit = 0;
		while(counterHowMuchNeedGenerateComboItem > 0){
			WrapperUISound.Instance.PlaySound_GenereteComboItemFromMoves();
			// The integer overload of Random.Range excludes the upper bound, so the index is
			// always inside the list.
			int randomNum = UnityEngine.Random.Range(0,gameBoardCellWithSimpleItemList.Count);
			m_CounterFlyingPieceGenerateComboItemFromMoveLimit ++;
			Match3Manager.Instance.CreateFlyingPieceGenerateComboItemFromMoves(gameBoardCellWithSimpleItemList[randomNum]);
			gameBoardCellWithSimpleItemList.RemoveAt(randomNum);

			counterHowMuchNeedGenerateComboItem --;

			Match3Manager.Instance.ChangeMoveLimitWhenCreateComboItemFromPreReward();
			yield return new WaitForSeconds(TIME_DELAY_FOR_CREATE_COMBO_ITEM);
		}

		// Waits frame by frame until CreateComboItemFromMoves has run for every launched piece, so
		// the phase never ends while a piece is still in flight.
		while(m_CounterFlyingPieceGenerateComboItemFromMoveLimit > 0){
			yield return null;
		}

		// Clearing the flag sends the next UpdatePreReward back to the destroy phase, which then
		// destroys the combo items just created.
		IsCanGenerateComboItemFromPreReward = false;
        StopGenerateAndDestroyComboItemCoroutine();
	}
	
	/// <summary>
	/// A cell qualifies only if it exists, has content that is a swappable simple item, and that
	/// content carries no mark.
	/// </summary>
	private List<GameBoardCell> GetGameBoardCellsWithSwappedSimpleItemAndWithOutMark(){
		List<GameBoardCell> gameBoardCellWithSimpleItemList = new List<GameBoardCell>();
	
		for ( int col = 0; col < MAX_COLUMN; col++ ){
			for ( int row = 0; row < MAX_ROW; row++ ){
				if (GetCell(col,row) != null && GetCell(col,row).HasContent && GetCell(col,row).IsHasContentAndContenIsItemAndCanBeSwapped()
				    && GetCell(col,row).IsHasContentAndContentIsSimpleItem() && !GetCell(col,row).Content.HasMark){
					gameBoardCellWithSimpleItemList.Add(GetCell(col,row));
				}
			}
		}
		
		return gameBoardCellWithSimpleItemList;
	}
	
	/// <summary>
	/// Collects cells that could receive a grow item, either empty or holding stable content, so
	/// pieces in motion are never targeted.
	/// </summary>
	public List<GameBoardCell> GetGameBoardCellsForGrowBlockItems(){
		List<GameBoardCell> gameBoardCellWithSimpleItemList = new List<GameBoardCell>();
		
		for ( int col = 0; col < MAX_COLUMN; col++ ){
			for ( int row = 0; row < MAX_ROW; row++ ){
				if (GetCell(col,row) != null && GetCell(col,row).IsHasPotentialGenerateGrowItem()){
					if(!GetCell(col,row).HasContent || (GetCell(col,row).HasContent && GetCell(col,row).Content.IsStable)){
						gameBoardCellWithSimpleItemList.Add(GetCell(col,row));
					}
				}
			}
		}
		
		return gameBoardCellWithSimpleItemList;
	}
	
	/// <summary>
	/// Same filter as GetGameBoardCellsForGrowBlockItems, but based on the cell's trash item
	/// potential.
	/// </summary>
	public List<GameBoardCell> GetGameBoardCellsForTrashItems(){
		List<GameBoardCell> gameBoardCellWithSimpleItemList = new List<GameBoardCell>();
		
		for ( int col = 0; col < MAX_COLUMN; col++ ){
			for ( int row = 0; row < MAX_ROW; row++ ){
				if (GetCell(col,row) != null && GetCell(col,row).IsHasPotentialGenerateTrashItem()){
					if(!GetCell(col,row).HasContent || (GetCell(col,row).HasContent && GetCell(col,row).Content.IsStable)){
						gameBoardCellWithSimpleItemList.Add(GetCell(col,row));
					}
				}
			}
		}
		
		return gameBoardCellWithSimpleItemList;
	}

	/// <summary>
	/// Narrows the swappable simple unmarked cells to those with at least one orthogonal neighbour
	/// they could swap with, as decided by IsNeightbourCellsExistWithSwappedItem.
	/// </summary>
	public List<GameBoardCell> GetGameBoardCellsWithSimpleItemAndNeightbourSimpleItemAndWithOutMark(){
		List<GameBoardCell> gameBoardCellWithSimpleItemList = GetGameBoardCellsWithSwappedSimpleItemAndWithOutMark();
		List<GameBoardCell> gameBoardCellsWithSimpleItemAndNeightbourSimpleItemList = new List<GameBoardCell>();

		for(int i = 0; i < gameBoardCellWithSimpleItemList.Count; i++){
			if(IsNeightbourCellsExistWithSwappedItem(gameBoardCellWithSimpleItemList[i])){
				gameBoardCellsWithSimpleItemAndNeightbourSimpleItemList.Add(gameBoardCellWithSimpleItemList[i]);
			}
		}
		
		return gameBoardCellsWithSimpleItemAndNeightbourSimpleItemList;
	}

	/// <summary>
	/// Lists every existing cell whose own check allows a mark there, with no extra stability
	/// filter.
	/// </summary>
	public List<GameBoardCell> GetGameBoardCellsForGenerateMarkFromBlockList()
    {
        List<GameBoardCell> gameBoardCellForGenerateMarkList = new List<GameBoardCell>();

        for (int col = 0; col < MAX_COLUMN; col++)
        {
            for (int row = 0; row < MAX_ROW; row++)
            {
                if (GetCell(col, row) != null && GetCell(col, row).IsHasPotentialGenerateMark())
                {
                    gameBoardCellForGenerateMarkList.Add(GetCell(col, row));
                }
            }
        }

        return gameBoardCellForGenerateMarkList;
    }

    /// <summary>
    /// Random.Range(0, 2) yields 0 or 1, so tetris and segment combos are equally likely.
    /// </summary>
    public void CreateComboItemFromMoves(GameBoardCell cell){
		ItemType type = UnityEngine.Random.Range(0,2) == 0 ? ItemType.ITEM_COMBO_TETRIS : ItemType.ITEM_COMBO_SEGMENT;
		CreateComboItem(cell, type);
		// Landing of one flying piece; GenerateComboItemOnGameBoardFromPreRewardCoroutine waits
		// for this count to reach zero.
		m_CounterFlyingPieceGenerateComboItemFromMoveLimit--;
	}
	
	/// <summary>
	/// Clears the cell first so the new combo item replaces its content, then plays the creation
	/// effect at the cell.
	/// </summary>
	public void CreateComboItem(GameBoardCell cell, ItemType type){
		cell.Clear();
		var effectGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetEffectsCreateComboItemPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
		Effects effect = effectGO.GetComponent<Effects> ();
		effect.Init (cell.CellTransform, false);
		cell.GenerateItem(false, type, null, true, true);
	}
	
	/// <summary>
	/// Re-arms the possible-move search for SyncUpdate and removes any visible hint; the Stop
	/// variant below disarms the search instead.
	/// </summary>
	public void ResetFindPossibleCombination(){
		m_IsNeedFindPossibleCombination = true;
		ResetShowHintCoroutine();
	}
	
	public void StopFindPossibleCombination(){
		m_IsNeedFindPossibleCombination = false;
		ResetShowHintCoroutine();
	}
	
	/// <summary>
	/// Disables the automatic search first so SyncUpdate does not replace the tutorial's chosen
	/// hint after the delay.
	/// </summary>
	public void ShowHintFromTutorial(SwapAI.SwapAIBestCombination combination)
    {
		StopFindPossibleCombination();
		ShowHint(combination);
	}
	
	/// <summary>
	/// Resetting first stops a previous delay, so only one hint timer runs at a time.
	/// </summary>
	private void StarDealyForShowHint(){
		ResetShowHintCoroutine();
		m_HintFindBestCombinationCoroutine = StartCoroutine(FindBestCombinationCoroutine());
	}
	
	private IEnumerator FindBestCombinationCoroutine() {
		yield return new WaitForSeconds(TIME_DEALY_SHOW_HINT);
		ShowHint();
	}
	
	/// <summary>
	/// Stopping the coroutine leaves its handle set; a later StopCoroutine on that finished handle
	/// does nothing.
	/// </summary>
	private void ResetShowHintCoroutine(){
		if(m_HintFindBestCombinationCoroutine != null){
			StopCoroutine (m_HintFindBestCombinationCoroutine);
		}
		DestroyCurrentHint ();
	}

	private void DestroyCurrentHint(){
		for(int i = 0; i < m_HintCellsList.Count; i++){
			m_HintCellsList[i].ResetHint ();
		}
		m_HintCellsList.Clear ();
	}

	/// <summary>
	/// Re-arms the search, which clears old hints, then marks a single cell. That cell is recorded
	/// so the next reset clears it too.
	/// </summary>
	public void ShowHintFromBoosterChangeItem(GameBoardCell hintCell){
		ResetFindPossibleCombination();
		m_HintCellsList.Add(hintCell);
		hintCell.SetBoosterChangeItemHint();
	}	

    /// <summary>
    /// With no combination given, asks SwapAI for the best one. The swap cell shows the direction
    /// of the move and the matching cells show no direction; all of them are recorded for later
    /// clearing.
    /// </summary>
    private void ShowHint(SwapAI.SwapAIBestCombination bestCombination = null)
    {
		if(bestCombination == null){
			bestCombination = SwapAI.GetBestCombination();
		}

		if (bestCombination != null) {
			// Clears earlier hint cells only when a new hint will actually replace them.
			DestroyCurrentHint ();
			bestCombination.cell.SetHint (bestCombination.direction);
			m_HintCellsList.Add (bestCombination.cell);
			for(int i = 0; i < bestCombination.GetCellCombinationList().Count; i++){
				bestCombination.GetCellCombinationList()[i].SetHint (Direction.None);
				m_HintCellsList.Add (bestCombination.GetCellCombinationList()[i]);
			}
		}
        else if (SwapAI.CheckPossiblesCombines(false) == false)
        {
			// No best combination and no possible move: re-arming the search lets SyncUpdate run
			// again and ask for a reshuffle.
			ResetFindPossibleCombination ();
		}
	}
	
	/// <summary>
	/// Takes the marker from the pool and attaches it to the board's transform.
	/// </summary>
	private void CreatePointItemMarker(){
		var effectGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetPointMarkerItemPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
		PointItemMarker = effectGO.GetComponent<PointItemMarker> ();
		PointItemMarker.Init (transform);
	}
	
	/// <summary>
	/// Creates a cell object in every one of the 12 × 9 slots; the level's cell type decides later
	/// whether each one exists.
	/// </summary>
	private void GenerateCells() {
		m_GameBoardCell = new GameBoardCell[ MAX_COLUMN, MAX_ROW ];

		// Centre of the top-left cell. With CELL_SIZE 1 it is (-5.5, 4), and cell (11, 8) ends at
		// (5.5, -4), so the grid is centred on the board's transform.
		Vector3 startPos = new Vector3((-MAX_COLUMN * 0.5f) * GameBoardCell.CELL_SIZE + GameBoardCell.CELL_SIZE*0.5f, (+MAX_ROW * 0.5f) * GameBoardCell.CELL_SIZE - GameBoardCell.CELL_SIZE*0.5f, 0);

		bool chessColor;

		for(int i = 0; i < MAX_COLUMN; i++) {
			
			// Even columns start with false and the value flips every row, so chessColor is true
			// exactly when column + row is odd, giving a checkerboard.
			if(i%2 == 0) {
				chessColor = false;
			} else {
				chessColor = true;
			}
			
			for(int j = 0; j < MAX_ROW; j++) {
				CreateCell(i, j, startPos, gameObject.transform, chessColor);
				chessColor = !chessColor;
			}
		}
	}

	/// <summary>
	/// Virtual so a subclass can supply a different cell prefab.
	/// </summary>
	protected virtual GameObject GetCellPrefab() {
        return Match3Manager.Instance.GamePieceInstance.GetCellPrefab();
	}
	
	private void CreateCell(int col, int row, Vector3 startPos, Transform parentGOTransform, bool chessColor) {
    GameObject goGamePiece = (GameObject)Instantiate(GetCellPrefab());

		// Column moves right by one cell size and row moves down by one, matching the inverse
		// mapping in GetCellByPostion.
		Vector3 pos = new Vector3(startPos.x + col* GameBoardCell.CELL_SIZE , startPos.y -row* GameBoardCell.CELL_SIZE , startPos.z);

		GameBoardCell pcs = goGamePiece.GetComponent<GameBoardCell>();
		pcs.Init(this, pos, parentGOTransform, col, row, LevelDescription.Instance.GetCellType(col,row), chessColor);

		m_GameBoardCell[col, row] = pcs;
	}
	
	/// <summary>
	/// Picks one treasure layout at random from the level's alternatives and places each of its
	/// treasures. Each coordinate must point to an existing cell, because GetCell returns null for
	/// any other.
	/// </summary>
	protected virtual void CreateTreasure() {
		List<List<TreasureData>> treasures = LevelDescription.Instance.GetTreasures ();
		if(treasures.Count > 0){
			List<TreasureData> treasureData = treasures [UnityEngine.Random.Range (0, treasures.Count)];
			for (int i = 0; i < treasureData.Count; i++){
				GetCell(treasureData[i].column, treasureData[i].row).CreateTreasure(treasureData[i].type);
			}
		}
	}
	
	/// <summary>
	/// Each existing cell decides from its own level cell type whether a big block starts there.
	/// </summary>
	private void CreateBigBlocks(){
		for ( int col = 0; col < MAX_COLUMN; col++ ){
			for ( int row = 0; row < MAX_ROW; row++ ){
				if (GetCell(col,row) != null){
					GetCell(col,row).TryCreateBlockBig(LevelDescription.Instance.GetCellType(col, row));
				}
			}
		}		
	}
	
	/// <summary>
	/// Splits portals into in and out lists, then links each in-portal to the first out-portal
	/// whose id equals the absolute value of the in-portal's id. Example: in-portal id -3 links to
	/// out-portal id 3. An out-portal id of -3 never matches, and an in-portal with no partner
	/// stays unlinked.
	/// </summary>
	private void LinkPortals(){
		List<Portal> inPortalList = new List<Portal>();
		List<Portal> outPortalList = new List<Portal>();
		
		for ( int col = 0; col < MAX_COLUMN; col++ ){
			for (int row = 0; row < MAX_ROW; row++){
				if (GetCell(col,row) != null && GetCell(col,row).HasPortal){
					if (GetCell(col,row).Portal.IsInPortal ()){
						inPortalList.Add (GetCell(col,row).Portal);
					} else{
						outPortalList.Add (GetCell(col,row).Portal);
					}
				}
			}
		}
		
		for ( int inP = 0; inP < inPortalList.Count; inP++ ){
			int checkID = Mathf.Abs (inPortalList[inP].PortalId);
			for ( int outP = 0; outP < outPortalList.Count; outP++ ){
				if (outPortalList[outP].PortalId == checkID){
					inPortalList[inP].SetOutCellForPortal (outPortalList[outP].HostingPortalCell);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs after every cell exists, because each cell's borders depend on its neighbours.
	/// </summary>
	protected void CreateBorders() {
		for ( int col = 0; col < MAX_COLUMN; col++ ){
			for (int row = 0; row < MAX_ROW; row++){
				if (IsCell (col, row)){
					GetCell(col,row).SetBorders();
				}
			}
		}
	}
	
	/// <summary>
	/// Pure bounds test: column 0–11 and row 0–8. It says nothing about whether the cell exists.
	/// </summary>
	public bool CellInBoardRange(int col, int row) {
		if (col >= 0 && row >=0 && col < MAX_COLUMN && row < MAX_ROW) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// A slot counts as a cell only when it is in range, allocated and flagged as existing; every
	/// GetCell call and grid scan relies on this filter.
	/// </summary>
	private bool IsCell(int col, int row) {
		if(CellInBoardRange(col,row) && m_GameBoardCell[col, row] != null && m_GameBoardCell[col, row].IsExistCell) {
			return true;
		}
		
		return false;
	}
	
	public GameBoardCell GetCell(int col, int row) {
		if (!IsCell (col, row)) {
			return null;
		}

		return m_GameBoardCell[col, row];
	}
	
	/// <summary>
	/// Returns the slot even if its cell does not exist in the level; null only when out of range.
	/// </summary>
	public GameBoardCell GetCellUnsafeInsideGameField(int col, int row) {
		if (CellInBoardRange (col, row)) {
			return m_GameBoardCell [col, row];
		}

		return null;
	}

	/// <summary>
	/// No checks at all: indexes outside the array throw IndexOutOfRangeException, and non-existing
	/// cells are returned as they are.
	/// </summary>
	public GameBoardCell GetCellWithoutProtection(int col, int row) {
		return m_GameBoardCell [col, row];
	}
	
	/// <summary>
	/// Up is row - 1 because row 0 is the top row; every neighbour getter returns null at the edge
	/// or on a non-existing cell.
	/// </summary>
	public GameBoardCell GetNeighbourTopCell(GameBoardCell cell) {
		return GetCell(cell.Column, cell.Row - 1);		
	}
	
	public GameBoardCell GetNeighbourBottomCell(GameBoardCell cell) {
		return GetCell(cell.Column, cell.Row + 1);		
	}

	public GameBoardCell GetNeighbourRightCell(GameBoardCell cell) {
		return GetCell(cell.Column + 1, cell.Row);		
	}
	
	public GameBoardCell GetNeighbourLeftCell(GameBoardCell cell) {
		return GetCell(cell.Column -1, cell.Row);		
	}
	
	public GameBoardCell GetNeighbourBottomLeftCell(GameBoardCell cell) {
		return GetCell(cell.Column - 1, cell.Row + 1);		
	}
	
	public GameBoardCell GetNeighbourBottomRightCell(GameBoardCell cell) {
		return GetCell(cell.Column + 1, cell.Row + 1);		
	}
	public GameBoardCell GetNeighbourTopRightCell(GameBoardCell cell) {
		return GetCell(cell.Column + 1, cell.Row - 1);		
	}
	
	public GameBoardCell GetNeighbourTopLeftCell(GameBoardCell cell) {
		return GetCell(cell.Column - 1, cell.Row - 1);		
	}
	
	/// <summary>
	/// Maps all eight directions; any other value, including Direction.None, returns null.
	/// </summary>
	public GameBoardCell GetNeighbourCellByDirection(GameBoardCell cell, Direction direction) {
		if (direction == Direction.Left) {
			return GetNeighbourLeftCell(cell);
		} else if (direction == Direction.Right) {
			return GetNeighbourRightCell(cell);
		}  else if (direction == Direction.Up) {
			return GetNeighbourTopCell(cell);
		}  else if (direction == Direction.Down) {
			return GetNeighbourBottomCell(cell);
		} else if (direction == Direction.DownLeft) {
			return GetNeighbourBottomLeftCell(cell);
		} else if (direction == Direction.DownRight) {
			return GetNeighbourBottomRightCell(cell);
		} else if (direction == Direction.UpLeft) {
			return GetNeighbourTopLeftCell(cell);
		} else if (direction == Direction.UpRight) {
			return GetNeighbourTopRightCell(cell);
		}
		
		return null;
	}
	
	/// <summary>
	/// Skips one column and returns the cell two to the right; the next method does the same to the
	/// left.
	/// </summary>
	public GameBoardCell GetCellNeighbourRightOne(GameBoardCell cell) {
		return GetCell(cell.Column + 2, cell.Row);		
	}
	
	public GameBoardCell GetCellNeighbourLeftOne(GameBoardCell cell) {
		return GetCell(cell.Column  - 2, cell.Row);		
	}
	
	/// <summary>
	/// Manhattan distance of exactly 1, so diagonal cells (distance 2) and the same cell (distance
	/// 0) are not neighbours.
	/// </summary>
	public bool IsNeighbourCell(GameBoardCell first, GameBoardCell second) {
		if (Math.Abs (first.Column - second.Column) + Math.Abs (first.Row - second.Row) == 1) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Sorts a block into the occupant, rotation or group list by its type; other block types are
	/// not tracked here.
	/// </summary>
	public void AddBlock(GameBoardPiece block) {
		BlockType type = (BlockType)block.BlockType;
		
		switch (type) {
			case BlockType.BLOCK_OCCUPANT:
			case BlockType.BLOCK_OCCUPANT_UNDESTROYABLE:
				m_BlockOccupantList.Add(block);
				
				// Refreshes the occupant victory condition each time an occupant block is
				// registered.
				Match3Manager.Instance.UpdateM3VictoryConditionForOccupantBlock();
				break;
			case BlockType.BLOCK_UNMOVABLE_ROTATION_UP:
			case BlockType.BLOCK_UNMOVABLE_ROTATION_RIGHT:
			case BlockType.BLOCK_UNMOVABLE_ROTATION_DOWN:
			case BlockType.BLOCK_UNMOVABLE_ROTATION_LEFT:
				m_UnmovableRotationBlockList.Add(block);
				break;
			case BlockType.BLOCK_GROUP:
				m_BlockGroupList.Add(block);
			break;
		}
	}
	
	/// <summary>
	/// Only occupant cover tiles are tracked; other tile types are ignored.
	/// </summary>
	public void AddTileBlock(TileBlock tile) {
		TileType type = tile.TileBlockType;
		
		switch (type) {
			case TileType.TILE_OCCUPANT_COVER:
				m_TileOccupantCoverList.Add(tile);
				Match3Manager.Instance.UpdateM3VictoryConditionForTileBlockOccupantCover();
				break;
		}		
	}
	
	/// <summary>
	/// Turn-end order: travelers move and occupants or covers spread first, then rotation blocks
	/// turn, then the big boss, if any, tries to create trash.
	/// </summary>
	public void AddPlayerTurn(){
		TryOccupateNeightbourCell();
		
		TryRotateRotationBlock();

		if (BlockBigBoss.BLOCK_BIG_BOSS != null)
		{
			BlockBigBoss.BLOCK_BIG_BOSS.TryCreateTrash();
		}
	}
	
	/// <summary>
	/// Entries of other runtime types in the rotation list are skipped.
	/// </summary>
	private void TryRotateRotationBlock(){		
		for(int i = 0; i < m_UnmovableRotationBlockList.Count; i++){
			if(m_UnmovableRotationBlockList[i] is BlockUnmovableRotation){
				((BlockUnmovableRotation)m_UnmovableRotationBlockList[i]).Rotate ();
			}
		}
	}
	
	/// <summary>
	/// Removes the block from the occupant and rotation lists; group blocks are not removed here,
	/// since CheckDestroyAllBlocskGroup clears its own list.
	/// </summary>
	public void RemoveBlock(GameBoardPiece block) {
		m_BlockOccupantList.Remove(block);
		m_UnmovableRotationBlockList.Remove(block);
	}
	
	public void RemoveBlockTile(TileBlock tileBlock) {
		m_TileOccupantCoverList.Remove(tileBlock);
	}
	
	/// <summary>
	/// When every group block has life 1, plays a sound, destroys all of them and empties the list.
	/// If any group block has more life, it returns without change.
	/// </summary>
	public void CheckDestroyAllBlocskGroup() {
		if(m_BlockGroupList.Count > 0){
			bool isAllLifeEqualsOne = true;
			for(int i = 0; i < m_BlockGroupList.Count; i++){
				if(m_BlockGroupList[i].LifeGameBoardPiece > 1){
					isAllLifeEqualsOne = false;
					return;
				}
			}

			if(isAllLifeEqualsOne){
				WrapperMatch3Sound.Instance.PlaySoundAllGroupBlockDestroy();
				for(int i = 0; i <m_BlockGroupList.Count; i++){
					m_BlockGroupList[i].DestroyGamePiece(m_BlockGroupList[i].HostingCell, WhoDestroyMeType.BLOCK_GROUP_DESTROY, default(Direction));
				}

				m_BlockGroupList.Clear ();
			}
		}
	}
	
	/// <summary>
	/// Arms spreading for the new turn only for kinds that exist: occupant flags turn on when any
	/// occupant block remains, and cover flags when any cover tile remains.
	/// </summary>
	public void ResetCheckCanOccupyNeightbourCellInThisPlayerTurn() {
		if (m_TravelerCoverList.Count > 0 || m_BlockOccupantList.Count > 0 || m_TileOccupantCoverList.Count > 0){
			// Starts a fresh per-turn record for IsGameBoardPiecePreDestroyed, but only on levels
			// where occupants, covers or travelers are present.
			m_PreDestroyedGameBoardPieceList.Clear ();
		}
		
		if (m_BlockOccupantList.Count > 0){
			IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn = true;
			IsCanOccupyNeightbourCellInThisPlayerTurn = true;			
		} else{
			IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn = false;
			IsCanOccupyNeightbourCellInThisPlayerTurn = false;
		}

		if (m_TileOccupantCoverList.Count > 0){
			IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn = true;
			IsCanOccupyTileNeightbourCellInThisPlayerTurn = true;
		} else{
			IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn = false;
			IsCanOccupyTileNeightbourCellInThisPlayerTurn = false;
		}
	}
	
	/// <summary>
	/// First call for a piece records it and returns false; later calls return true until the list
	/// is cleared. This lets a caller react to each piece only once per turn.
	/// </summary>
	public bool IsGameBoardPiecePreDestroyed(GameBoardPiece piece) {
		if (m_PreDestroyedGameBoardPieceList.Contains(piece) == true) {
				return true;
		}
		
		m_PreDestroyedGameBoardPieceList.Add (piece);
		return false;
	}
	
	/// <summary>
	/// Cancels all spreading this turn and stops every traveler from moving this step.
	/// </summary>
	public void DisableOccupyNeightbourCellFromDestroyAllGameBoard()
    {
		IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn = false;
		IsCanOccupyNeightbourCellInThisPlayerTurn = false;
		IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn = false;
		IsCanOccupyTileNeightbourCellInThisPlayerTurn = false;

		for(int i = 0; i < m_TravelerCoverList.Count; i++){
			m_TravelerCoverList[i].SetIsCanMoveInThisStep(false);
		}
	}
	
	/// <summary>
	/// Hitting any registered occupant block cancels occupant spreading for this turn; once
	/// cancelled the check is skipped.
	/// </summary>
	public void CheckIsCanOccupyNeightbourCellByOccupantBlockInThisStep(GameBoardPiece gameBoardPiece) {
		if (IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn && m_BlockOccupantList.Contains (gameBoardPiece)) {
			IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn = false;
			IsCanOccupyNeightbourCellInThisPlayerTurn = false;
		}
	}
	
	/// <summary>
	/// Cover spreading is cancelled only when the hit piece stands on an occupant cover that has
	/// exactly 1 life left.
	/// </summary>
	public void CheckIsCanOccupyNeightbourCellByTileBlockInThisStep(GameBoardPiece gameBoardPiece) {
		if (IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn && gameBoardPiece.HostingCell.TileBlock != null && gameBoardPiece.HostingCell.TileBlock.TileBlockType == TileType.TILE_OCCUPANT_COVER) {
			if (gameBoardPiece.HostingCell.TileBlock.LifeGameBoardPiece == 1) {
				IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn = false;
				IsCanOccupyTileNeightbourCellInThisPlayerTurn = false;
			}
		}
	}
	
	public int GetOccupantBlockCount() {
		return m_BlockOccupantList.Count;
	}
	
	public int GetTileBlockOccupantCoverCount() {
		return m_TileOccupantCoverList.Count;
	}
	
	/// <summary>
	/// Moves travelers, then lets at most one occupant block and at most one cover tile spread.
	/// Both pairs of flags are cleared afterwards, so nothing spreads again until the next reset.
	/// </summary>
	private void TryOccupateNeightbourCell() {
		MoveTraveler ();
		
		// Shuffling picks which occupant spreads at random; the loop stops at the first one that
		// finds a cell to take.
		if (IsCanOccupyNeightbourCellInThisPlayerTurn) {
			m_BlockOccupantList.Shuffle ();
			
			for (int i = 0; i < m_BlockOccupantList.Count; i++) {
				BlockOccupantBase blockOccupant = m_BlockOccupantList [i] as BlockOccupantBase;
				
				if (blockOccupant) {
					GameBoardCell cell = blockOccupant.GetOccupateCell ();
					if (cell) {
						if (blockOccupant.BlockType == (int)BlockType.BLOCK_OCCUPANT || blockOccupant.BlockType == (int)BlockType.BLOCK_OCCUPANT_UNDESTROYABLE) {
							// Remembers the type that was in the cell before it is overwritten, so
							// the appearance animation can show what was replaced; 0 when the cell
							// was empty.
							int prevCellContenType = 0;
							if (cell.HasContent){ 
								prevCellContenType = cell.Content.Type;
							}
							
							// Both occupant kinds create a destroyable BLOCK_OCCUPANT in the
							// target cell.
							cell.CreateOccupants (BlockType.BLOCK_OCCUPANT);
							if (cell.Content.GetComponent<BlockOccupant>()) {
                                WrapperMatch3Sound.Instance.PlaySound_BlockOccupantMove();
                                cell.Content.GetComponent<BlockOccupant>().ShowAppearAnimation (prevCellContenType, GetDirection(blockOccupant.HostingCell, cell));
							}
							
							break;
						}
					}
				}
			}
		}
		
		IsCanOccupyNeightbourCellInThisPlayerTurn = false;
		IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn = false;
		
		// A new cover may first appear through TryCreateTileBlock; then, separately, one random
		// cover tile spreads to a neighbour.
		if(IsCanOccupyTileNeightbourCellInThisPlayerTurn){
			
			TryCreateTileBlock();
			
			m_TileOccupantCoverList.Shuffle ();
			for(int i = 0; i < m_TileOccupantCoverList.Count; i++){
				TileBlock tileBlock = m_TileOccupantCoverList [i];
				
				if(tileBlock){
					GameBoardCell cell = tileBlock.GetOccupateCell ();
					
					if (cell && m_TileOccupantCoverList[i].TileBlockType == TileType.TILE_OCCUPANT_COVER) {
						cell.CreateTileBlock (TileType.TILE_OCCUPANT_COVER);
						break;
					}
				}			
			}
		}

		IsCanOccupyTileNeightbourCellInThisPlayerTurn = false;
		IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn = false;
	}
	
	/// <summary>
	/// Among shuffled cover tiles, the first whose cell allows it creates a cover occupant; at most
	/// one per call.
	/// </summary>
	private void TryCreateTileBlock() {
		m_TileOccupantCoverList.Shuffle();
		for(int i = 0; i < m_TileOccupantCoverList.Count; i++) {
			if(m_TileOccupantCoverList[i].CellTile.IsHasPotentialTileCreateCover()) {	
				m_TileOccupantCoverList[i].CellTile.CreateCoverOccupant();
				break;
			}
		}
	}
	
	/// <summary>
	/// Distortions apply to one cell each; several effects on the same cell add up in
	/// GetExplosionForceEffect.
	/// </summary>
	public void AddExplosionForceEffect(GameBoardCell currentCell, float distortion, Vector3 directionDistrotion, float animationTime, AnimationCurve explosionMovememtEffectCurve){
		ExplosionForceEffect explosionForce = new ExplosionForceEffect (currentCell, distortion, directionDistrotion, animationTime, explosionMovememtEffectCurve);
		m_ExplosionForceEffectList.Add (explosionForce);
	}
	
	/// <summary>
	/// Null check guards calls made before InitGameBoardParams creates the list.
	/// </summary>
	private void UpdateExplosionForceEffect(){
		if(m_ExplosionForceEffectList == null){
			return;
		}

		for(int i = 0; i < m_ExplosionForceEffectList.Count; i++){
			if(!m_ExplosionForceEffectList[i].Update ()){
				m_ExplosionForceEffectList.RemoveAt (i);
				// Steps the index back after RemoveAt so the element that slid into this slot is
				// not skipped.
				i--;
			}
		}
	}
	
	/// <summary>
	/// Sums the offsets of all active effects aimed at this cell; zero when none are active.
	/// </summary>
	public Vector3 GetExplosionForceEffect(GameBoardCell cell){
		if(m_ExplosionForceEffectList.Count == 0){
			return Vector3.zero;
		}
		Vector3 distortionVector = Vector3.zero;
		for(int i = 0; i < m_ExplosionForceEffectList.Count; i++){
			if(m_ExplosionForceEffectList[i].gameBoardCell == cell){
				distortionVector += m_ExplosionForceEffectList[i].GetExplosionForceEffect ();
			}
		}
		
		return distortionVector;
	}
	
	public void AddTraveler(TravelerCover traveler) {
		m_TravelerCoverList.Add(traveler);
	}
	
	public void RemoveTraveler(TravelerCover traveler) {
		m_TravelerCoverList.Remove(traveler);
	}
	
	/// <summary>
	/// Moves every traveler each turn; TryOccupateNeightbourCell runs this before any spreading.
	/// </summary>
	private void MoveTraveler() {
		for (int i = 0; i < m_TravelerCoverList.Count; i++) {
			m_TravelerCoverList[i].Move();
		}
	}

	/// <summary>
	/// Drops cells from the front until the walker's current cell is first, and changes the stored
	/// list in place. If the walker's cell is not in the list, the list ends up empty. Returns null
	/// when there is no path or no walker.
	/// </summary>
	public List<GameBoardCell> GetCurrentHintWalkerPathListCells(){
		if(m_HintWalkerPathListCells != null && ItemPathWalker){
			while(m_HintWalkerPathListCells.Count > 0){
				if(m_HintWalkerPathListCells[0] != ItemPathWalker.HostingCell){
					m_HintWalkerPathListCells.RemoveAt(0);
				} else if(m_HintWalkerPathListCells[0] == ItemPathWalker.HostingCell){
					break;
				}
			}
			return m_HintWalkerPathListCells;
		}

		return null;
	}

	/// <summary>
	/// The path's last cell gets the target and its first cell the walker; every cell along it is
	/// marked as path. Empty path: nothing is created.
	/// </summary>
	private void CreatePathAndItemWalkerAndItemTarget(){
		List<PathCell> path = LevelDescription.Instance.GetItemWalkerPath ();

		if(path.Count > 0){
			// Target creation is skipped if one already exists, so calling this again keeps the
			// current target.
			int idx = path.Count - 1;
			if (ItemPathTarget == null) {
				CreateItemPathTarget(path [idx].column, path [idx].row);
			}

			for (int i = 0; i < path.Count; i++) {
				GetCell (path [i].column, path [i].row).CreateItemWalkerPath();
				if(m_HintWalkerPathListCells == null) m_HintWalkerPathListCells = new List<GameBoardCell>();
				m_HintWalkerPathListCells.Add(GetCell (path [i].column, path [i].row));
			}

			// Index 0 is the walker's start cell.
			idx = 0;
			if (ItemPathWalker == null) {
				CreateItemPathWalker (path [idx].column, path [idx].row);
			}

			if (ItemPathWalker != null) {
				((ItemPathWalker)ItemPathWalker).StartShowHintPath();
			}
		}
	}

	/// <summary>
	/// Clears the cell so the walker replaces whatever content the fill put there.
	/// </summary>
	protected void CreateItemPathWalker(int column, int row)
    {
		GetCell (column, row).Clear();
		ItemPathWalker = GetCell(column, row).GenerateItem (true, ItemType.ITEM_PATH_WALKER);
	}
	
	/// <summary>
	/// Also spawns a shine effect from the pool and attaches it to the target cell's transform.
	/// </summary>
	protected void CreateItemPathTarget(int column, int row)
    {
		GetCell (column, row).Clear();
		ItemPathTarget = GetCell(column, row).GenerateItem (true, ItemType.ITEM_PATH_TARGET);
		var effectGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetPathTargetShinePrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
		PathTargetShine = effectGO.GetComponent<PathTargetShine> ();
		PathTargetShine.Init (GetCell (column, row).CellTransform);
	}

	/// <summary>
	/// Frees the walker's cell before returning the walker to the pool, despawns target and shine,
	/// then re-arms the hint search because the board has changed.
	/// </summary>
	public void RemoveItemPathWalkerAndItemPathTarget()
    {
		if(ItemPathWalker && ItemPathWalker.HostingCell){
			ItemPathWalker.HostingCell.SetContent (null);
			SimplePool.Despawn (ItemPathWalker.gameObject);
		}
		ItemPathWalker = null;
		
		if(ItemPathTarget){
			SimplePool.Despawn (ItemPathTarget.gameObject);
		}
		ItemPathTarget = null;
		
		if (PathTargetShine) {
			PathTargetShine.DestroyGamePiece();
		}
		PathTargetShine = null;
		
		ResetFindPossibleCombination();
	}

	/// <summary>
	/// This fills GameSpawnItemsForGame with only the entries that have a positive probability. The
	/// return value is that filtered list, and Init then assigns it to the same property.
	/// </summary>
	private List<ItemProbabilityData> GetGameSpawnItemsForGame(){
		GameSpawnItemsForGame = new List<ItemProbabilityData>();
		for(int i = 0; i < GameSpawnItems.Count; i++){
			if(GameSpawnItems[i].probability > 0){
				GameSpawnItemsForGame.Add(GameSpawnItems[i]);
			}
		}
		return GameSpawnItemsForGame;
	}

	public List<ItemProbabilityData> GetSpawnItemsData(){
		return GameSpawnItemsForGame;
	}

	public List<ItemProbabilityData> GetSpawnItemsDataForEditor(){
		return GameSpawnItems;
	}

	public List<int> GetSpawnSimpleItemTypes(){
		return GameSpawnSimpleItemTypes;
	}

	public List<IngredientProbabilityData> GetSpawnIngredientsData() {
		return GameSpawnIngredients;
	}
	
	public List<ItemExplosionProbabilityData> GetSpawnItemExplosionData() {
		return GameSpawnItemExplosion;
	}

	/// <summary>
	/// Builds one spawn condition per ingredient victory goal, holding its target count and spawn
	/// percent. Victory types that are not ingredient goals are skipped.
	/// </summary>
	private void FillIngredientSpawnCondition(){
		List<Match3VictoryCondition> victoryList = Match3Manager.Instance.GetMatch3VictoryCondition();
		if(victoryList != null){
			for(int i = 0; i < victoryList.Count; i++){
				ItemType ingredientType = ItemType.ITEM_NONE;
				switch (victoryList[i].Type){
					case VictoryType.VICTORY_INGREDIENT_1:
						ingredientType = ItemType.ITEM_INGREDIENT_1;
					break;
					
					case VictoryType.VICTORY_INGREDIENT_2:
						ingredientType = ItemType.ITEM_INGREDIENT_2;
					break;
					
					case VictoryType.VICTORY_INGREDIENT_3:
						ingredientType = ItemType.ITEM_INGREDIENT_3;
					break;
				}
				
				if(ingredientType != ItemType.ITEM_NONE){
					int percent = 0;
					// No break, so if an ingredient appears twice the last probability wins; a
					// missing ingredient keeps 0 percent.
					for(int j = 0; j < GameSpawnIngredients.Count; j++){
						if(GameSpawnIngredients[j].type == ingredientType){
							percent = GameSpawnIngredients[j].probability;
						}
					}
					m_IngredientSpawnConditionList.Add(new IngredientSpawnCondition(ingredientType, victoryList[i].NeedValue, percent));				
				}
			}
		}
	}
	
	/// <summary>
	/// Counts one spawned ingredient of this type and drops its condition once the goal count is
	/// reached, so CanGenerateIngredient turns false when no goals remain.
	/// </summary>
	public void IncrementCounterIngredient(ItemType type){
		for(int i = 0; i < m_IngredientSpawnConditionList.Count; i++){
			if(m_IngredientSpawnConditionList[i].Type == type){
				m_IngredientSpawnConditionList[i].IncrementCountIngredient();
				if(m_IngredientSpawnConditionList[i].IsIngredientsComplete()){
					m_IngredientSpawnConditionList.RemoveAt(i);
				}
				break;
			}
		}
	}

	public List<IngredientSpawnCondition> GetIngredientSpawnConditionList(){
		return m_IngredientSpawnConditionList;
	}
	
	/// <summary>
	/// Needs a positive maximum, fewer ingredients on the board than that maximum, and at least one
	/// unmet ingredient goal.
	/// </summary>
	public bool CanGenerateIngredient(){
		if(MaxIngredientCount > 0 
		   && CURRENT_COUNT_INGREDIENTS_ON_GAMEBOARD < MaxIngredientCount
		   && m_IngredientSpawnConditionList.Count > 0) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Same pattern as CanGenerateIngredient, but it checks for configured explosion spawn data
	/// instead of goals.
	/// </summary>
	public bool CanGenerateItemExplosion(){
		if(MaxItemExplosionCount > 0 
		   && CURRENT_COUNT_ITEM_EXPLOSION_ON_GAMEBOARD < MaxItemExplosionCount
		   && GameSpawnItemExplosion.Count > 0){
			return true;
		}
		
		return false;
	}

	public void SetStartPointItemWalkerPath(GameBoardPath value){
		StartPointItemWalkerPath = value;
	}

	public void SetFinishPointItemWalkerPath(GameBoardPath value){
		FinishPointItemWalkerPath = value;
	}

	public virtual void SaveLevelFromEditor(string levelName) {}

	/// <summary>
	/// Unstable while any distortion runs, any content is not yet settled, or a spawn cell without
	/// a portal is still waiting for content.
	/// </summary>
	public bool IsGameBoardStable()
    {
		if (m_ExplosionForceEffectList.Count > 0)
        {
			return false;
		}

		for ( int col = 0; col < MAX_COLUMN; col++ ){
			for ( int row = 0; row < MAX_ROW; row++ ){
				if (GetCell(col,row) != null){
					if ((GetCell(col,row).HasContent && !GetCell(col,row).Content.IsGamePieceStableOnGameboard()) 
					    || (!GetCell(col,row).HasContent && GetCell(col,row).IsSpawnCell && !GetCell(col,row).HasPortal)){
						return false;
					}
				}
			}
		}
		
		return true;
	}

	/// <summary>
	/// Stops at the first combo item found.
	/// </summary>
	public bool IsComboItemExistOnGameBoard()
	{
		for ( int col = 0; col < MAX_COLUMN; col++ ){
			for ( int row = 0; row < MAX_ROW; row++ )
			{
				if (GetCell (col, row) != null && GetCell (col, row).HasContent && GetCell (col, row).ContentIsComboItem()){
					return true;
				}
			}
		}
		
		return false;
	}

    public void AddTypeItemForDestroyByComboItemCharged(int type){
		m_TypeItemForDestroyByComboItemCharged.Add(type);
	}
	
	public void RemoveTypeItemForDestroyByComboItemCharged(int type){
		m_TypeItemForDestroyByComboItemCharged.Remove(type);
	}
	
	public bool IsNowDestroyingItemTypeByComboItemCharged(int type){
		return m_TypeItemForDestroyByComboItemCharged.Contains(type);
	}
	
	/// <summary>
	/// Direction from cell_1 to its orthogonal neighbour cell_2; non-adjacent or diagonal pairs
	/// return None. Example: cell_1 (4, 5) and cell_2 (4, 4) give Up, since a smaller row is
	/// higher.
	/// </summary>
	public Direction GetDirection(GameBoardCell cell_1, GameBoardCell cell_2){
		if(cell_1 == cell_2){
			return Direction.None;
		}

		if(cell_1.Column == cell_2.Column){
			if(cell_1.Row - cell_2.Row == 1){ // cell_1 --> cell_2
				return Direction.Up;
			} else if(cell_1.Row - cell_2.Row == -1){ // cell_2 --> Cell_1
				return Direction.Down;
			}
		} else if(cell_1.Row == cell_2.Row) {
			if(cell_1.Column - cell_2.Column == 1){ // cell_2 --> cell_1
				return Direction.Left;
			} else if(cell_1.Column - cell_2.Column == -1){ // cell_1 --> Cell_2
				return Direction.Right;
			}
		}
		
		return Direction.None;
	}
	
	/// <summary>
	/// Charges the booster only in playing, booster or tutorial states; other states ignore the
	/// value.
	/// </summary>
	public void ChangeChargedBoosterFillCounter(float value){
		if(Match3Manager.Instance.IsPlayingOrBoosterState || Match3Manager.Instance.IsTutorialState){
			WrapperMatch3Sound.Instance.PlaySound_ChargeChargedBooster();
			Match3Manager.Instance.ChangeChargedBooster(value);
		}
    }
    /// <summary>
    /// Counts a landed reward piece only in the pre-reward state; the decrement balances the
    /// increment made when the piece was spawned.
    /// </summary>
    public void ChangeRewardProgress()
    {
        if (Match3Manager.Instance.IsPreRewardState)
        {
            this.m_TotalCountDestoyedBoosterInRewardProgress++;
            Match3Manager.Instance.ChangeRewardProgress(this.m_TotalCountDestoyedBoosterInRewardProgress);
            this.m_CounterFlyingPieceChargeRewardProgressFromDestroyCombo--;
        }
    }
    /// <summary>
    /// Each call queues one more charged item and restarts the placement coroutine, so one
    /// coroutine serves all pending requests.
    /// </summary>
    public void TryCreateComboItemCharged(Transform fromTransform, float buttonWidth){
		m_CounterGenerateComboItemCharged ++;
		if(m_GenerateComboItemChargedCoroutine != null){
			StopCoroutine(m_GenerateComboItemChargedCoroutine);
		}
		m_GenerateComboItemChargedCoroutine = null;
		m_GenerateComboItemChargedCoroutine = StartCoroutine(CreateChargedItemCoroutine(fromTransform, buttonWidth));
	}

	/// <summary>
	/// Every frame tries to place one pending item: the tutorial supplies a fixed cell, otherwise a
	/// random cell is tried. A miss is retried next frame until every pending item is placed.
	/// </summary>
	private IEnumerator CreateChargedItemCoroutine(Transform fromTransform, float buttonWidth){
		while(m_CounterGenerateComboItemCharged > 0){ 
			if (Match3TutorialManager.Instance.CheckAndShowUseChargedItemTutorial())
			{
				int column_2;
				int row_2;
				Match3TutorialManager.Instance.GetColumnAndRowForUseChargedItem(out column_2, out row_2);
				CreateChargedItem(GetCell(column_2, row_2), fromTransform, buttonWidth);
			} 
			else
			{
				// The value named row is drawn from the column range and col from the row range;
				// they go to GetCell in that order, so GetCell receives a valid column first.
				int row = UnityEngine.Random.Range(0, MAX_COLUMN);
                int col = UnityEngine.Random.Range(0, MAX_ROW);

				if (GetCell(row,col) && GetCell(row,col).IsHasPotentialGenerateChargedItem(true)){
					CreateChargedItem (GetCell (row, col), fromTransform, buttonWidth);
				}
			}
			
			yield return null;
		}
	}

	/// <summary>
	/// True if any orthogonal neighbour holds a swappable, non-ingredient item with no wall in
	/// between. Walls are stored on a cell's right and bottom sides, so left and top neighbours are
	/// checked for their own wall and right and bottom through this cell's wall.
	/// </summary>
	public bool IsNeightbourCellsExistWithSwappedItem(GameBoardCell gameBoardCell){
		GameBoardCell gameBoardCellNeightbour;

		gameBoardCellNeightbour = GetNeighbourLeftCell(gameBoardCell);
		if(gameBoardCellNeightbour && gameBoardCellNeightbour.HasContent 
		   && !gameBoardCellNeightbour.Content.IsIngredientItem() && gameBoardCellNeightbour.Content.IsGamePieceItemAndCanBeSwapped() 
		   && !gameBoardCellNeightbour.HasRightWall){
			return true;
		}

		gameBoardCellNeightbour = GetNeighbourRightCell(gameBoardCell);
		if(gameBoardCellNeightbour && gameBoardCellNeightbour.HasContent 
		   && !gameBoardCellNeightbour.Content.IsIngredientItem() && gameBoardCellNeightbour.Content.IsGamePieceItemAndCanBeSwapped()
		   && !gameBoardCell.HasRightWall){
			return true;
		}
		
		gameBoardCellNeightbour = GetNeighbourTopCell(gameBoardCell);
		if(gameBoardCellNeightbour && gameBoardCellNeightbour.HasContent 
		   && !gameBoardCellNeightbour.Content.IsIngredientItem() && gameBoardCellNeightbour.Content.IsGamePieceItemAndCanBeSwapped()
		   && !gameBoardCellNeightbour.HasBottomWall){
			return true;
		}
		
		gameBoardCellNeightbour = GetNeighbourBottomCell(gameBoardCell);
		if(gameBoardCellNeightbour && gameBoardCellNeightbour.HasContent 
		   && !gameBoardCellNeightbour.Content.IsIngredientItem() && gameBoardCellNeightbour.Content.IsGamePieceItemAndCanBeSwapped()
		   && !gameBoardCell.HasBottomWall){
			return true;
		}
	
		return false;
	}

	/// <summary>
	/// Locks the target cell before the flying piece is sent, so nothing else claims it. The
	/// pending count drops at launch, not at landing.
	/// </summary>
	private void CreateChargedItem(GameBoardCell cell, Transform fromTransform, float buttonWidth){
		cell.IncrementLockedCounter();
		var flyingPieceGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetFlyingGenerateComboItemChargedPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
		FlyingPieceGenerateComboItemCharged flyingPiece = flyingPieceGO.GetComponent<FlyingPieceGenerateComboItemCharged> ();
		flyingPiece.Init (fromTransform, cell.transform, buttonWidth, cell);
		m_CounterGenerateComboItemCharged --;
	}
	
	/// <summary>
	/// Clears the cell and creates the charged combo item with its effect; in the tutorial state it
	/// then moves the tutorial to its next step.
	/// </summary>
	public void GenerateComboItemCharged(GameBoardCell cell){
        cell.Clear();
		var effectGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetEffectsCreateComboItemPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        Effects effect = effectGO.GetComponent<Effects> ();
		effect.Init (cell.CellTransform, false);
		cell.GenerateItem(false, ItemType.ITEM_COMBO_CHARGED, null, true, false);

		if(Match3Manager.Instance.IsTutorialState){
			Match3TutorialManager.Instance.ShowTutorialUseChargedItem();
		}
	}

	/// <summary>
	/// The cell is locked before the piece flies, reserving it until the piece lands.
	/// </summary>
	public void CreateGrowItemFlyingPiece(GameBoardCell cell, Transform fromTransform){
		cell.LockCellByGrowItem ();
		var flyingPieceGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetFlyingPieceGenerateGrowItemPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
		FlyingPieceGenerateGrowItem flyingPiece = flyingPieceGO.GetComponent<FlyingPieceGenerateGrowItem> ();
		flyingPiece.Init (fromTransform, cell.transform, cell);
	}
	
	public void CreateTrashItemFlyingPiece(GameBoardCell cell, Transform fromTransform){
		cell.LockCellByTrashItem ();
		var flyingPieceGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetFlyingPieceGenerateTrashItemPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
		FlyingPieceGenerateTrashItem flyingPiece = flyingPieceGO.GetComponent<FlyingPieceGenerateTrashItem> ();
		flyingPiece.Init (fromTransform, cell.transform, cell);
	}
	
	public void CreateMarkFlyingPiece(GameBoardCell cell, Transform fromTransform){
        var flyingPieceGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetFlyingPieceGenerateMarkPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        FlyingPieceGenerateMark flyingPiece = flyingPieceGO.GetComponent<FlyingPieceGenerateMark> ();
		flyingPiece.Init (fromTransform, cell.transform, cell);
	}

	/// <summary>
	/// The new item is passed to Mechanics.OnItemFallen as if it had dropped into the cell.
	/// </summary>
	public void GenerateGrowItem(GameBoardCell cell){
		cell.Clear();
        Item item = cell.GenerateItem(false, BlockGrow.TYPE_GROW_BLOCK_ITEM, null, true, false);
		Mechanics.OnItemFallen (item);
	}
	
	public void GenerateTrashItem(GameBoardCell cell){
		cell.Clear();
		Item item = cell.GenerateItem(false, BlockBigBoss.TYPE_GENERATE_ITEM, null, true, false);
		Mechanics.OnItemFallen (item);
	}
	
	public void GenerateMark(GameBoardCell cell){
		cell.GenerateMark();
	}	
	
	/// <summary>
	/// Called between turns; zeroing the combo counter also brings the coefficient index back to
	/// its first entry.
	/// </summary>
	public void ResetCounterComboItemDestroyAndMatchesForOnePlayerTurn(){
		m_CounterForMatchesForOnePlayerTurn = 0;
		m_CounterComboItemDestroyForOnePlayerTurn = 0;
        m_ChargedFillValueCounterForOnePlayerTurn = 0f;
	}

	/// <summary>
	/// Counts matches only in playing or booster states; the per-turn count selects the match
	/// sound.
	/// </summary>
	public void Matches(){
		if(Match3Manager.Instance.IsPlayingOrBoosterState){
			m_CounterForMatchesCongrats ++;
			m_CounterForMatchesForOnePlayerTurn ++;
			WrapperMatch3Sound.Instance.PlaySound_Matches(m_CounterForMatchesForOnePlayerTurn);
		}
	}
	
	/// <summary>
	/// In play, each destroyed combo sends charge to the booster, and from the second combo of a
	/// turn onward it also shows a congrats counter. In the pre-reward state it sends a piece to
	/// the reward progress bar instead.
	/// </summary>
	public void AddComboItemDestroyCounterForOnePlayerTurn(Transform transformFrom, GameBoardCell hostingCell, float currentFillValue, int flyingPieceCount){
		if(Match3Manager.Instance.IsPlayingOrBoosterState 
		   || Match3Manager.Instance.IsTutorialState){
			if(!Match3TutorialManager.Instance.IsBoosterChargedAvailable()){
				return;
			}
			
			// Example: first combo of a turn with fill 10 makes the sum 10 and the charge 10 + 10
			// × KOEF[0]; a second with fill 5 makes the sum 15 and the charge 5 + 15 × KOEF[1],
			// split evenly across flyingPieceCount pieces. A count of 0 sends nothing.
			m_ChargedFillValueCounterForOnePlayerTurn += currentFillValue;

			// calculte the charged counter value
			float chargedLocalValue = currentFillValue + (m_ChargedFillValueCounterForOnePlayerTurn *  ComboItem.CHARGED_COMBO_BOOSTER_KOEF_ARRAY[m_CounterComboItemDestroyForOnePlayerTurn]);

			for(int i = 0; i < flyingPieceCount; i++){
				var flyingPieceGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetFlyingPieceToChargedBoosterPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
                FlyingPieceToChargedBooster flyingPiece = flyingPieceGO.GetComponent<FlyingPieceToChargedBooster>();
				flyingPiece.Init (transformFrom, Match3Manager.Instance.GetRectTransformChargedBoosterUI(), (chargedLocalValue / flyingPieceCount));
			}
			
			// The first combo of a turn shows no counter; the second shows index 0, the third
			// index 1, and so on.
			if(m_CounterComboItemDestroyForOnePlayerTurn > 0){
				var congratsCounterGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetCongratsCounterPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
				CongratsCounter congratsCounter = congratsCounterGO.GetComponent<CongratsCounter> ();
				congratsCounter.Init(hostingCell.CellTransform, m_CounterComboItemDestroyForOnePlayerTurn-1);
				if(m_CounterComboItemDestroyForOnePlayerTurn > 0){
					RestartCongratsCoroutine(m_CounterComboItemDestroyForOnePlayerTurn - 1);
				}
			}

			// Clamping keeps the value usable as an array index: once it reaches the last
			// coefficient it stays there for the rest of the turn.
			m_CounterComboItemDestroyForOnePlayerTurn ++;
			m_CounterComboItemDestroyForOnePlayerTurn = m_CounterComboItemDestroyForOnePlayerTurn < ComboItem.CHARGED_COMBO_BOOSTER_KOEF_ARRAY.Length ?
				m_CounterComboItemDestroyForOnePlayerTurn : ComboItem.CHARGED_COMBO_BOOSTER_KOEF_ARRAY.Length-1;
			
        }
        else if (Match3Manager.Instance.IsPreRewardState)
        {
            // Counted at spawn so DestroyRandomComboItem waits for this piece before switching to
            // the Reward state.
            m_CounterFlyingPieceChargeRewardProgressFromDestroyCombo++;
            var flyingPieceRewardProgressGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetFlyingPieceToRewardProgressPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            FlyingPieceToRewardProgress flyingPieceRewardProgress = flyingPieceRewardProgressGO.GetComponent<FlyingPieceToRewardProgress>();
            flyingPieceRewardProgress.Init(transformFrom, Match3Manager.Instance.GetRectTransformRewardProgressUI());
        }
	}
	
	private void RestartCongratsCoroutine(int idx){
		StopCongratsCoroutine();
	}

	private void StopCongratsCoroutine(){		
		if(m_CongratsCoroutine != null){
			StopCoroutine(m_CongratsCoroutine);
		}
		m_CongratsCoroutine = null;
	}
	
	private IEnumerator StartCongratsTimer(int idx){
		yield return new WaitForSeconds(TIME_DELAY_CONGRATS);
		ShowCongrats(idx);
	}
	
	/// <summary>
	/// On a stable board in the playing state, shows a congratulation when at least 5 matches were
	/// counted and the caller allows it; 7 matches give index 2. The count is zeroed either way.
	/// </summary>
	public void TryShowCongrats(bool isCanShowWithConflictTritoCongrats)
    {
		if(Match3Manager.Instance.IsPlayingState && IsGameBoardStable())
        {
			if(m_CounterForMatchesCongrats >= MIN_MATCH_COUNT_FOR_SHOW_CONGRATS && isCanShowWithConflictTritoCongrats)
            {
				ShowCongrats(m_CounterForMatchesCongrats - MIN_MATCH_COUNT_FOR_SHOW_CONGRATS);
			}
			m_CounterForMatchesCongrats = 0;
		}
	}
	
	private void ShowCongrats(int idx){
		var congratsGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetCongratsPrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
		Congrats congrats = congratsGO.GetComponent<Congrats> ();
		congrats.Init (idx);
	}

	public void RemoveItemWalkerPath(){
		for (int boardRow = 0; boardRow < MAX_ROW; boardRow++) {
			for (int boardCol = 0; boardCol < MAX_COLUMN; boardCol++) {
				if (GetCell(boardCol, boardRow) != null) {
					GetCell(boardCol, boardRow).RemoveItemWalkerPath ();
				}
			}
		}
	}

	/// <summary>
	/// Counts empty columns from one edge, stopping at the first column with any existing cell.
	/// Example: columns 0 and 1 empty and column 2 used gives 2 from the left; a board with no
	/// cells gives 12.
	/// </summary>
	public int GetCountEmptyColumn(bool leftSide){
		int result = 0;
		if(leftSide){
			for(int i = 0; i < MAX_COLUMN; i++){
				if(!IsCellsExistInColumn(i)){
					result ++;
				} else {
					break;
				}
			}

			return result;
		}

		for(int i = MAX_COLUMN - 1; i >= 0; i--){
			if(!IsCellsExistInColumn(i)){
				result ++;
			} else {
				break;
			}
		}
		
		return result;
	}

	private bool IsCellsExistInColumn(int column){
		for(int i = 0; i < MAX_ROW; i++){
			if(GetCell(column, i) != null){
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Same as GetCountEmptyColumn for rows, counting from row 0 (top) or from the bottom.
	/// </summary>
	public int GetCountEmptyRow(bool topSide){
		int result = 0;

		if(topSide){
			for(int i = 0; i < MAX_ROW; i++){
				if(!IsCellsExistInRow(i)){
					result ++;
				} else {
					break;
				}
			}

			return result;
		}

		for(int i = MAX_ROW -1 ; i >= 0; i--){
			if(!IsCellsExistInRow(i)){
				result ++;
			} else {
				break;
			}
		}

		return result;
	}

	private bool IsCellsExistInRow(int row){
		for(int i = 0; i < MAX_COLUMN; i++){
			if(GetCell(i, row) != null){
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// A simple item and its explosion variant of the same number match each other; any other pair,
	/// or any type outside these six groups, returns false.
	/// </summary>
	public bool IsItemCanMatchesByAppropriateType(int type_1, int type_2){
		switch((ItemType)type_1){
			case ItemType.ITEM_1 :
			case ItemType.ITEM_EXPLOSION_1 : 
				switch((ItemType)type_2){
					case ItemType.ITEM_1 :
					case ItemType.ITEM_EXPLOSION_1 : 
						return true;
					default : 
						return false;
				}

			case ItemType.ITEM_2 : 
			case ItemType.ITEM_EXPLOSION_2 : 
				switch((ItemType)type_2){
					case ItemType.ITEM_2 :
					case ItemType.ITEM_EXPLOSION_2 : 
						return true;
					default : 
						return false;
				}

			case ItemType.ITEM_3 : 
			case ItemType.ITEM_EXPLOSION_3 : 
				switch((ItemType)type_2){
					case ItemType.ITEM_3 :
					case ItemType.ITEM_EXPLOSION_3 : 
						return true;
					default : 
						return false;
				}

			case ItemType.ITEM_4 : 
			case ItemType.ITEM_EXPLOSION_4 : 
				switch((ItemType)type_2){
					case ItemType.ITEM_4 :
					case ItemType.ITEM_EXPLOSION_4 : 
						return true;
					default : 
						return false;
				}

			case ItemType.ITEM_5 : 
			case ItemType.ITEM_EXPLOSION_5 : 
				switch((ItemType)type_2){
					case ItemType.ITEM_5 :
					case ItemType.ITEM_EXPLOSION_5 : 
						return true;
					default : 
						return false;
				}

			case ItemType.ITEM_6 : 
			case ItemType.ITEM_EXPLOSION_6 : 
				switch((ItemType)type_2){
					case ItemType.ITEM_6 :
					case ItemType.ITEM_EXPLOSION_6 : 
						return true;
					default : 
						return false;
				}
		}
		
		return false;
	}

	/// <summary>
	/// Chooses cells for an explosion piece aimed at an unmet victory goal. It falls back to
	/// swappable simple unmarked cells with VICTORY_NONE when all goals are done or the chosen goal
	/// offers no cells.
	/// </summary>
	public List<GameBoardCell> GetCellsForPlaceItemExplosionPiece(out VictoryType victoryType){
		if(Match3Manager.Instance.IsAllVictoryConditionComplete()){
			victoryType = VictoryType.VICTORY_NONE;
			return GetGameBoardCellsWithSwappedSimpleItemAndWithOutMark();
		}
		
		List<Match3VictoryCondition> match3VictoryCondition = Match3Manager.Instance.GetMatch3VictoryCondition();
		
		// Shuffling decides which unmet goal is chosen, since the loop below keeps the last
		// incomplete one in shuffled order.
		if(match3VictoryCondition.Count > 1){
			match3VictoryCondition.Shuffle();
		}
		
		victoryType = VictoryType.VICTORY_NONE;
		for(int i = 0; i < match3VictoryCondition.Count; i++){
			if(!match3VictoryCondition[i].IsConditionComplete()){
				victoryType = match3VictoryCondition[i].Type;
			}
		}
		
		List<GameBoardCell> gameBoardCellForPotentialPlaceItemExplosionPiece;
		gameBoardCellForPotentialPlaceItemExplosionPiece = GetGameBoardCellsForPotentialPlaceItemExplosionByVictoryType(victoryType);
		
		if(gameBoardCellForPotentialPlaceItemExplosionPiece != null && gameBoardCellForPotentialPlaceItemExplosionPiece.Count > 0){
			return gameBoardCellForPotentialPlaceItemExplosionPiece;
		}
		
		// Reset before the fallback so the caller does not aim at a goal with no candidate cells.
		victoryType = VictoryType.VICTORY_NONE;
		return GetGameBoardCellsWithSwappedSimpleItemAndWithOutMark();
	}

	/// <summary>
	/// Maps a victory type to its candidate cells. Item goals pass the numbers 1 to 6, and block
	/// goals gather one or more block types; each helper shuffles its result.
	/// </summary>
	public List<GameBoardCell> GetGameBoardCellsForPotentialPlaceItemExplosionByVictoryType(VictoryType victoryType){
		switch(victoryType){
			case VictoryType.VICTORY_ITEM_1:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnItem(1);
			
			case VictoryType.VICTORY_ITEM_2:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnItem(2);
			
			case VictoryType.VICTORY_ITEM_3:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnItem(3);
			
			case VictoryType.VICTORY_ITEM_4:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnItem(4);
			
			case VictoryType.VICTORY_ITEM_5:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnItem(5);
			
			case VictoryType.VICTORY_ITEM_6:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnItem(6);
				
			case VictoryType.VICTORY_ITEM_TRASH:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnItem((int)ItemType.ITEM_TRASH);				

			case VictoryType.VICTORY_TILE:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnTile();
			
			case VictoryType.VICTORY_TREASURE:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnTreasure();
			
			case VictoryType.VICTORY_CAGE:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_OCCUPANT);
			
			case VictoryType.VICTORY_BLOCK_ROTATION:
				List<GameBoardCell> gameBoardCellList = new List<GameBoardCell>();
				gameBoardCellList.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_ROTATION_LEFT));
				gameBoardCellList.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_ROTATION_UP));
				gameBoardCellList.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_ROTATION_RIGHT));
				gameBoardCellList.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_ROTATION_DOWN));
				return gameBoardCellList;
			
			case VictoryType.VICTORY_OCCUPANT:
			case VictoryType.VICTORY_OCCUPANT_LIMIT:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_OCCUPANT_UNDESTROYABLE);
			
			case VictoryType.VICTORY_BLOCK_UNMOVABLE_COLOR:
				List<GameBoardCell> gameBoardCellListUnmovableColor = new List<GameBoardCell>();
				gameBoardCellListUnmovableColor.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLOR_1));
				gameBoardCellListUnmovableColor.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLOR_2));
				gameBoardCellListUnmovableColor.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLOR_3));
				gameBoardCellListUnmovableColor.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLOR_4));
				gameBoardCellListUnmovableColor.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLOR_5));
				gameBoardCellListUnmovableColor.AddRange(GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_UNMOVABLE_COLOR_6));
				return gameBoardCellListUnmovableColor;
			
			case VictoryType.VICTORY_BLOCK_GROW_COLOR:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock((int)BlockType.BLOCK_GROW_ITEM_COLOR);
			
			case VictoryType.VICTORY_MARK:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnMark();
				
			case VictoryType.VICTORY_COVER_TRAVELER:
				return GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnTraveler();
			
			// Any other goal allows every existing cell, in grid order without shuffling.
			default:
				List<GameBoardCell> gameBoardCellList_default = new List<GameBoardCell>();
				for(int col = 0; col < MAX_COLUMN; col++){
					for(int row = 0; row < MAX_ROW; row++){
						if(GetCell(col, row) != null && GetCell(col, row).IsExistCell){
							gameBoardCellList_default.Add(GetCell(col, row));
						}
					}
				}
				return gameBoardCellList_default;
		}
	}

	/// <summary>
	/// Also accepts cells whose check allows placing on a trash item, whatever type was requested.
	/// </summary>
	private List<GameBoardCell> GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnItem(int type){
		List<GameBoardCell> gameBoardCellList = new List<GameBoardCell>();
		for(int col = 0; col < MAX_COLUMN; col++){
			for(int row = 0; row < MAX_ROW; row++){
				if(GetCell(col,row) != null){
					if(GetCell(col, row).IsHasPotentialPlaceExplosionItemPieceOnItem(type) 
				   		|| GetCell(col, row).IsHasPotentialPlaceExplosionItemPieceOnItemTrash())
					{
						gameBoardCellList.Add(GetCell(col,row));
					}
				}
			}
		}
		gameBoardCellList.Shuffle ();
		return gameBoardCellList;
	}
	
	private List<GameBoardCell> GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnBlock(int type){
		List<GameBoardCell> gameBoardCellList = new List<GameBoardCell>();
		for(int col = 0; col < MAX_COLUMN; col++){
			for(int row = 0; row < MAX_ROW; row++){
				if(GetCell(col,row) != null){
					if(GetCell(col, row).IsHasPotentialPlaceExplosionItemPieceOnBlock(type)){
						gameBoardCellList.Add(GetCell(col,row));
					}
				}
			}
		}
		gameBoardCellList.Shuffle ();
		return gameBoardCellList;
	}
	
	private List<GameBoardCell> GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnMark(){
		List<GameBoardCell> gameBoardCellList = new List<GameBoardCell>();
		for(int col = 0; col < MAX_COLUMN; col++){
			for(int row = 0; row < MAX_ROW; row++){
				if(GetCell(col,row) != null){
					if(GetCell(col, row).IsHasPotentialPlaceExplosionItemPieceOnMark()){
						gameBoardCellList.Add(GetCell(col,row));
					}
				}
			}
		}
		gameBoardCellList.Shuffle ();
		return gameBoardCellList;
	}
	
	private List<GameBoardCell> GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnTraveler(){
		List<GameBoardCell> gameBoardCellList = new List<GameBoardCell>();
		for(int col = 0; col < MAX_COLUMN; col++){
			for(int row = 0; row < MAX_ROW; row++){
				if(GetCell(col,row) != null){
					if(GetCell(col, row).IsHasPotentialPlaceExplosionItemPieceOnTraveler()){
						gameBoardCellList.Add(GetCell(col,row));
					}
				}
			}
		}
		gameBoardCellList.Shuffle ();
		return gameBoardCellList;
	}
	
	private List<GameBoardCell> GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnTile(){
		List<GameBoardCell> gameBoardCellList = new List<GameBoardCell>();
		for(int col = 0; col < MAX_COLUMN; col++){
			for(int row = 0; row < MAX_ROW; row++){
				if(GetCell(col,row) != null){
					if(GetCell(col, row).IsHasPotentialPlaceExplosionItemPieceOnTile()){
						gameBoardCellList.Add(GetCell(col,row));
					}
				}
			}
		}
		gameBoardCellList.Shuffle ();
		return gameBoardCellList;
	}

	private List<GameBoardCell> GetGameBoardCellsForPotentialPlaceItemExplosionPieceOnTreasure(){
		List<GameBoardCell> gameBoardCellList = new List<GameBoardCell>();
		for(int col = 0; col < MAX_COLUMN; col++){
			for(int row = 0; row < MAX_ROW; row++){
				if(GetCell(col,row) != null){
					if(GetCell(col, row).IsHasPotentialPlaceExplosionItemPieceOnTreasure()){
						gameBoardCellList.Add(GetCell(col,row));
					}
				}
			}
		}
		gameBoardCellList.Shuffle ();
		return gameBoardCellList;
	}

	/// <summary>
	/// Locks the target cell before the piece flies and passes the goal type along with it.
	/// </summary>
	public void CreateItemExplosionFlyingPiece(GameBoardCell cell, Transform fromTransform, VictoryType victoryType){
		cell.LockCellByItemExplosionPiece ();
		var flyingPieceGO = SimplePool.Spawn (Match3Manager.Instance.GamePieceInstance.GetFlyingPieceItemExplosionPiecePrefab (), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
		FlyingPieceItemExplosionPiece flyingPiece = flyingPieceGO.GetComponent<FlyingPieceItemExplosionPiece> ();
		flyingPiece.Init (fromTransform, cell.transform, cell, victoryType);
	}
	
	/// <summary>
	/// Empty cells are ignored.
	/// </summary>
	public void KickByItemExplosion(GameBoardCell cell){
		if(cell.HasContent){
			cell.Content.DestroyGamePiece (cell, WhoDestroyMeType.ITEM_EXPLOSION_PIECE, default(Direction));
		}
	}

	/// <summary>
	/// If at least one matched piece's cell can take a carpet, every cell in the match is marked to
	/// create one; otherwise no cell is changed.
	/// </summary>
	public void IsMathesItemsCombination(List<GameBoardPiece> items)
	{
		bool isCanSetCarpetCount = false;
		for(int i = 0; i < items.Count; i++){
			if(items[i].HostingCell.IsCanLayOutCarpet())
			{
				isCanSetCarpetCount = true;
				break;
			}
		}
		
		for(int i = 0; i < items.Count; i++){
			if(isCanSetCarpetCount)
			{
				items[i].HostingCell.SetIsCanCreateCarpet(isCanSetCarpetCount);
			}
		}
	}
}
