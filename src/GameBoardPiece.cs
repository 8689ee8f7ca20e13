/*
 * Base class for a board piece that carries life points, an optional stack of cover pieces layered
 * over it and an optional mark piece, and that returns to SimplePool when destroyed. Init must run
 * first: it caches components, creates the cover stack and resets state. SetHostingCell then
 * parents the piece under a cell and registers it as that cell's content. DestroyGamePiece
 * consumes one hit per call: the outermost cover absorbs the hit first, and only then is life
 * decremented. When life reaches zero the victory hint is torn down, the mark is hit, the tutorial
 * is told and OnDestroyingGamePiece runs. Subclasses change behaviour through empty virtual hooks
 * and virtual predicates that default to false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Medvedya.SpriteDeformerTools;

public class GameBoardPiece : MonoBehaviour
{
    public bool HasChildCover
    {
        get
        {
            // Reading this before Init throws, because ChildCover is only created there.
            return ChildCover.Count > 0;
        }
        set { }
    }

    /// <summary>
    /// Init sets this to true; GameBoardPieceMovement clears it in its own Init.
    /// </summary>
    public bool IsBlocked { get; protected set; }
    public bool IsStable { get; private set; }

    public int Type { get; private set; }
    
    public int BlockType { get; private set; }
    

    public GameBoardCell HostingCell { get; private set; }
    public GameBoardCellData InitialCellData { get; private set; }

    public bool IsAppearProcess { get; private set; }
    public bool IsDestroyingProcess { get; private set; }
    public WhoDestroyMeType WhoDestroyMe { get; private set; }

    public bool IsTutorialClickableGameBoardPiece { get; private set; }

    public GamePieceShinyReflect GamePieceShinyReflect { get; private set; }

    public const int DEFAULT_TYPE = -200;
    public const int BLOCK_TYPE = -100;

    protected Transform m_Transform;
    protected SpriteRenderer m_SpriteRenderer;
    protected Animator m_Animator;
    protected SpriteDeformerAnimation m_SpriteDeformerAnimation;

    /// <summary>
    /// Secondary piece tied to this one; it takes a hit when this piece's life reaches zero, and
    /// QuietClear despawns it together with this piece.
    /// </summary>
    protected GameBoardPiece Mark { get; private set; }

    public bool HasMark
    {
        get { return Mark != null; }
        private set { }
    }

    /// <summary>
    /// Resets cached components and most mutable state. HostingCell, InitialCellData and BlockType
    /// keep their previous values. Life defaults to a single hit.
    /// </summary>
    public virtual void Init(int life = 1, Transform parent = null)
    {        
        m_Transform = GetComponent<Transform>();        

        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        // The renderer may live on a child object instead of this one.
        if (m_SpriteRenderer == null)
        {
            m_SpriteRenderer = GetComponentInChildren<SpriteRenderer>();
        }

        m_Animator = GetComponent<Animator>();
        GamePieceShinyReflect = GetComponent<GamePieceShinyReflect>();
        if (GamePieceShinyReflect == null)
        {
            GamePieceShinyReflect = GetComponentInChildren<GamePieceShinyReflect>();
        }


        m_SpriteDeformerAnimation = GetComponent<SpriteDeformerAnimation>();

        // Children are searched only when there are any; GetComponentInChildren also checks this
        // object first.
        if (m_Animator == null && m_Transform.childCount > 0)
        {
            m_Animator = gameObject.GetComponentInChildren<Animator>();
        }

        ChildCover = new Stack<GameBoardPiece>();
        Mark = null;

        IsBlocked = true;
        IsStable = true;

        IsTutorialClickableGameBoardPiece = false;

        SetType(DEFAULT_TYPE);

        if (parent != null)
        {
            m_Transform.SetParent(parent);
        }

        if (m_SpriteRenderer)
        {
            // The z depth comes from the renderer's sorting layer, so pieces on different layers
            // sit at different depths; x and y are zeroed so the piece sits at its parent's
            // origin.
            m_Transform.localPosition = new Vector3(0, 0, Match3Manager.GetZPositionByLayer(m_SpriteRenderer.sortingLayerName));
        }
        else if (m_SpriteDeformerAnimation)
        {
            // Deformer-driven pieces have no SpriteRenderer, so the layer is read from the
            // MeshRenderer on the deformer's object, which must exist there.
            m_Transform.localPosition = new Vector3(0, 0, Match3Manager.GetZPositionByLayer(m_SpriteDeformerAnimation.gameObject.GetComponent<MeshRenderer>().sortingLayerName));
        }
        else
        {
            m_Transform.localPosition = Vector3.zero;
        }

        IsDestroyingProcess = false;
        IsAppearProcess = false;
        // Assigned through the property so OnLifeChanged fires with the starting value.
        LifeGameBoardPiece = life;

        WhoDestroyMe = WhoDestroyMeType.NONE;
    }
    
    public int LifeGameBoardPiece
    {
        get { return m_LifeGameBoardPiece; }
        // Every assignment calls OnLifeChanged, even when the value is unchanged.
        private set
        {
            m_LifeGameBoardPiece = value;
            OnLifeChanged();
        }
    }
    /// <summary>
    /// Covers layered over the piece; the last one pushed is the outermost and is the one hit,
    /// peeked and popped first.
    /// </summary>
    protected Stack<GameBoardPiece> ChildCover;

    private int m_LifeGameBoardPiece;
    /// <summary>
    /// Handle of the pending delayed hint, kept so destruction can stop it.
    /// </summary>
    private Coroutine m_ShowVictoryConditionCoroutine;

    /// <summary>
    /// Hint effect; DestroyVictoryConditionEffect stops it and clears it when life reaches zero.
    /// </summary>
    protected Effects m_VictoryHintEffects;

    /// <summary>
    /// Returns true only on the hit that brings life to zero. It returns false with no change when
    /// life is already zero or the piece is still appearing. Example: life 2 with one single-life
    /// cover needs three calls. The first destroys the cover (false), the second takes life from 2
    /// to 1 (false), and the third takes it to 0 (true).
    /// </summary>
    public virtual bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        if (LifeGameBoardPiece > 0)
        {
            if (IsAppearProcess)
            {
                return false;
            }
            if (ChildCover.Count > 0)
            {
                // The popped cover is pushed back unless this hit destroyed it, so a multi-life
                // cover stays on top until it dies. The hit goes to the cover only, and this
                // piece's life is untouched.
                GameBoardPiece childPiece = ChildCover.Pop();
                if (!childPiece.DestroyGamePiece(cell))
                {
                    ChildCover.Push(childPiece);
                }
                return false;
            }

            // Recorded before the decrement so the life hooks can read who caused it.
            WhoDestroyMe = whoDestroyMeType;
            LifeGameBoardPiece--;            

            OnLifeDowngrade();

            if (LifeGameBoardPiece == 0)
            {
                DestroyVictoryConditionHintCoroutine();
                DestroyVictoryConditionEffect();

                if (Mark != null)
                {
                    // The mark is detached only if this hit destroyed it; a mark with life left
                    // stays attached.
                    if (Mark.DestroyGamePiece(cell))
                    {
                        Mark = null;
                    }
                }

                if (Match3Manager.Instance.IsTutorialState)
                {
                    Match3TutorialManager.Instance.DestroyGamePiece(this);
                }

                // Set before OnDestroyingGamePiece so stability checks and the delayed hint treat
                // the piece as leaving.
                IsDestroyingProcess = true;

                OnDestroyingGamePiece();

                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// Does not clear the previous cell; ChangeCellContent does that first. Stability defaults to
    /// false, so a piece placed this way counts as unstable until marked.
    /// </summary>
    public void SetHostingCell(GameBoardCell cell, bool isStablePiece = false)
    {
        HostingCell = cell;
        m_Transform.SetParent(HostingCell.CellTransform);

        HostingCell.SetContent(this);
        SetPieceIsStable(isStablePiece);
    }

    /// <summary>
    /// Unlike SetHostingCell, this does not register content or change stability, and it accepts
    /// null, in which case the current parent is kept.
    /// </summary>
    public void SetOnlyHostingCell(GameBoardCell cell)
    {
        HostingCell = cell;
        if (HostingCell)
        {
            m_Transform.SetParent(HostingCell.CellTransform);
        }
    }

    protected void ResetDestroing()
    {
        IsDestroyingProcess = false;
    }

    public void SetInitialCellData(GameBoardCellData data)
    {
        InitialCellData = data;
        // Lets subclasses react once their initial cell data is known.
        NotifyBlockAboutContent();
    }

    protected void SetLifeGameBoardPiece(int life)
    {
        LifeGameBoardPiece = life;
    }

    public void SetLifeGameBoardPieceFromEditor(int life)
    {
        LifeGameBoardPiece = life;        
    }

    public void SetPieceIsStable(bool value)
    {
        IsStable = value;
    }

    public void SetType(int value)
    {
        Type = value;
    }

    public void SetBlockType(int value)
    {
        BlockType = value;
    }

    public void CreateMark(GameBoardPiece value)
    {
        Mark = value;
    }

    public void AddChildCover(GameBoardPiece piece)
    {
        ChildCover.Push(piece);
    }

    /// <summary>
    /// Pops without despawning; the stack must not be empty, since Stack.Pop throws then.
    /// </summary>
    public void RemoveChildCover()
    {
        ChildCover.Pop();
    }

    private void ClearChildCover()
    {
        while (ChildCover.Count > 0)
        {
            GameBoardPiece cover = ChildCover.Pop();
            SimplePool.Despawn(cover.gameObject);
        }
    }

    /// <summary>
    /// Removes the piece, its covers and its mark straight into the pool, with no hits, life
    /// changes, tutorial notification or hooks.
    /// </summary>
    public virtual void QuietClear()
    {
        if (HasChildCover)
        {
            ClearChildCover();
        }

        if (Mark != null)
        {
            SimplePool.Despawn(Mark.gameObject);
            Mark = null;
        }
        SimplePool.Despawn(gameObject);
    }


    public Cover GetTopCover()
    {
        if (HasChildCover)
        {
            // The outermost cover is expected to be a Cover; the cast throws otherwise.
            return (Cover)ChildCover.Peek();
        }
        return null;
    }

    public GameBoardPiece TryGetCoverTraveler()
    {
        // Stack enumeration goes from outermost to innermost, so the outermost TravelerCover is
        // returned, or null when there is none.
        foreach (GameBoardPiece cover in ChildCover)
        {
            if (cover is TravelerCover)
            {
                return cover;
            }
        }

        return null;
    }

    public void SetIsBlocked(bool value)
    {
        IsBlocked = value;
    }
    public void SetIsAppearProcess(bool value)
    {
        IsAppearProcess = value;
    }

    public SpriteRenderer GetSpriteRenderer()
    {
        return m_SpriteRenderer;
    }
    public Transform GetTransform()
    {
        return m_Transform;
    }

    protected virtual void OnDestroyingGamePiece()
    {
        // Default destruction despawns immediately; overrides can replace this.
        SimplePool.Despawn(gameObject);
    }

    public virtual bool IsGamePieceStableOnGameboard()
    {
        // Stable only when flagged stable and not already being destroyed.
        return IsStable && (!IsDestroyingProcess);
    }

    public virtual bool IsGamePieceItemAndCanBeSwapped()
    {
        return false;
    }
    public virtual bool IsGamePieceItemAndNotDestroying()
    {
        return false;
    }
    public virtual bool IsGamePieceItem()
    {
        return false;
    }
    public virtual bool IsCanGererateCarpetFromGamePiece()
    {
        return false;
    }
    public virtual bool IsGamePieceIsSimpleItem()
    {
        return false;
    }

    public void SetIsTutorialClickableGameBoardPiece()
    {
        IsTutorialClickableGameBoardPiece = true;
    }

    public virtual void SyncUpdate()
    {
    }
    public virtual void TryDestroyingGamePieceFromMatch(int itemType, GameBoardCell cell, Item destroyedFromItem, Direction direction)
    {
    }

    protected virtual void OnLifeDowngrade()
    {
    }
    protected virtual void OnLifeChanged()
    {
    }
    protected virtual void NotifyBlockAboutContent()
    {
    }

    protected virtual void MoveGameBoardPieceToCenterCellInDestroyingProcess()
    {
    }

    public virtual bool IsGamePieceIsChargedItem()
    {
        return false;
    }

    public virtual bool IsGamePieceIsExplosionItem()
    {
        return false;
    }

    public virtual bool CanClickByBoosterHummer()
    {
        // By default any piece can be hit by the hammer booster.
        return true;
    }

    public void PreDestroyGameBoardPiece(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        // Runs the virtual-destroy checks ahead of the real hit.
        TryVirtualDestroy(whoDestroyMeType, direction);
    }

    public void PreDestroyGameBoardPieceByComboItem(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        TryVirtualDestroy(whoDestroyMeType, direction);

        // Also stops a TravelerCover on top from moving in this step.
        if (HasChildCover && GetTopCover() is TravelerCover)
        {
            TravelerCover travelerCover = GetTopCover() as TravelerCover;
            if (travelerCover != null)
            {
                travelerCover.SetIsCanMoveInThisStep(false);
            }
        }
    }

    private void TryVirtualDestroy(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        // Work is done only while one of these per-turn board checks is active or a traveler is on
        // the board.
        if (Match3Manager.Instance.GameBoard.IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn ||
            Match3Manager.Instance.GameBoard.IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn ||
            Match3Manager.Instance.GameBoard.IsTravelerOnGameboard)
        {
            // Only a piece on its last life is virtually destroyed, and it is skipped if the board
            // already reports it as pre-destroyed.
            if (LifeGameBoardPiece == 1 && !Match3Manager.Instance.GameBoard.IsGameBoardPiecePreDestroyed(this))
            {
                VirtualDestroyGameBoardPiece(whoDestroyMeType, direction);
            }
        }        

        // Independent of life, a piece in a cell with a tile block runs the tile-block check while
        // that per-turn check is active.
        if (Match3Manager.Instance.GameBoard.IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn && HostingCell != null && HostingCell.TileBlock != null)
        {
            CheckTileBlockInThisStep();
        }
    }

    protected virtual void VirtualDestroyGameBoardPiece(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        // The occupant-block check runs only when the board asks for it this turn; the tile-block
        // check below tests its own flag.
        if (Match3Manager.Instance.GameBoard.IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn)
        {
            Match3Manager.Instance.GameBoard.CheckIsCanOccupyNeightbourCellByOccupantBlockInThisStep(this);
        }

        CheckTileBlockInThisStep();
    }


    private void CheckTileBlockInThisStep()
    {
        if (Match3Manager.Instance.GameBoard.IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn)
        {
            Match3Manager.Instance.GameBoard.CheckIsCanOccupyNeightbourCellByTileBlockInThisStep(this);
        }
    }

    #region Victory condition visual hint

    public void ShowVictoryConditionWithDelay(float delay)
    {
        // The handle is stored so destruction can cancel a hint that has not shown yet.
        m_ShowVictoryConditionCoroutine = StartCoroutine(ShowVictoryConditionWithDelayCoroutine(delay));
    }

    private IEnumerator ShowVictoryConditionWithDelayCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Skipped if destruction began during the wait.
        if (!IsDestroyingProcess)
        {
            ShowVictoryConditionHint();
        }

        DestroyVictoryConditionHintCoroutine();
    }

    private void DestroyVictoryConditionHintCoroutine()
    {
        if (m_ShowVictoryConditionCoroutine != null)
        {
            StopCoroutine(m_ShowVictoryConditionCoroutine);
        }
        m_ShowVictoryConditionCoroutine = null;
    }

    private void DestroyVictoryConditionEffect()
    {
        // Stop is called only when the pool transform exists; the reference is cleared either way.
        if (m_VictoryHintEffects != null && Match3Manager.Instance.GamePoolTransform)
        {
            m_VictoryHintEffects.Stop(Match3Manager.Instance.GamePoolTransform);
        }
        m_VictoryHintEffects = null;
    }

    protected virtual void ShowVictoryConditionHint()
    {
		
    }
    #endregion

    public virtual void CompleteInstantiateGameBoardPiece()
    {
    }

    /// <summary>
    /// With IsBlocked wall.
    /// </summary>
    public virtual bool IsGameBoardPieceHasPotentialAbilityToMove(Direction direction)
    {
        // A base piece never reports an open move; GameBoardPieceMovement seals its own check.
        return false;
    }

    public virtual bool IsGamePieceIsTrashItem()
    {
        return false;
    }

    public virtual bool IsGamePieceIsExtraMoveItem()
    {
        return false;
    }

    public virtual bool IsIngredientItem()
    {
        return false;
    }
}
