/*
 * Runs one piece on a match-3 board: it turns pointer input into calls on the board mechanics,
 * animates falling, swapping, hints, booster moves and destruction with DOTween, and reports when
 * each of these finishes through `Match3Manager.Instance.GameBoard.Mechanics`. `Init` resets all
 * per-life state, because the object is reused through `SimplePool`. It then enters one of three
 * modes: already placed, placed with a booster appear animation, or dropped in from one cell
 * above. `SyncUpdate` runs the inherited movement only while no tween, swap or hint owns the
 * transform, which the `IsAnimating`, `IsSwappedItem` and `IsHintItem` flags signal. Destruction
 * runs `OnDestroyingGamePiece` → `PlayDestroyingAnimation` → `EndItemDestroing`, which empties the
 * cell, notifies the mechanics and despawns the object. Every stored tween handle is killed by
 * `KillDoTween` both in `Init` and before despawn.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Implements the four EventSystems pointer interfaces, so press, enter, release and exit callbacks
/// arrive only when the scene has an EventSystem and a raycaster that can hit this object.
/// </summary>
public class Item : GameBoardPieceMovement, IPointerDownHandler, IPointerEnterHandler, IPointerUpHandler, IPointerExitHandler
{
    /// <summary>
    /// Public and static, so one value is shared by every item; `MoveItemByReshuffle` uses it as
    /// the duration of the animated reshuffle move.
    /// </summary>
    public static float       TIME_RESHUFFLE_MOVE                = 0.2f;

    /// <summary>
    /// Shared across all items. In this class it is only ever cleared, by
    /// `ResetHintDontMoveToDirection`, so any assignment happens outside this class.
    /// </summary>
    public static Item        HINT_ITEM_CANT_MOVE_TO_DIRECTION   = null;

    // Piece types as ints (GameBoardPiece.Type): blocks, combos below TYPE_ITEM_HINT, simple items.
    public const int TYPE_BLOCK_SIMPLE                 = BLOCK_TYPE;
    public const int TYPE_ITEM_COMBO_DESTROYED         = DEFAULT_TYPE;
    public const int TYPE_ITEM_HINT                    = (int)ItemType.ITEM_ABOVE_THIS_ITS_COMBO_ITEM;
    /// <summary>
    /// `SetSwappedItem` uses `ITEM_COMBO_S` as a threshold: types below it are treated as non-combo
    /// items there.
    /// </summary>
    public const int TYPE_ITEM_SIMPLE_COMBO4           = (int)ItemType.ITEM_COMBO_S;
    public const int TYPE_ITEM_SIMPLE_COMBO5           = (int)ItemType.ITEM_COMBO_M;
    public const int TYPE_INGREDIENT_1                 = (int)ItemType.ITEM_INGREDIENT_1;
    public const int TYPE_INGREDIENT_2                 = (int)ItemType.ITEM_INGREDIENT_2;
    public const int TYPE_INGREDIENT_3                 = (int)ItemType.ITEM_INGREDIENT_3;
    public const int TYPE_ITEM_SIMPLE_1                = (int)ItemType.ITEM_1;
    public const int TYPE_ITEM_SIMPLE_2                = (int)ItemType.ITEM_2;
    public const int TYPE_ITEM_SIMPLE_3                = (int)ItemType.ITEM_3;
    public const int TYPE_ITEM_SIMPLE_4                = (int)ItemType.ITEM_4;
    public const int TYPE_ITEM_SIMPLE_5                = (int)ItemType.ITEM_5;
    public const int TYPE_ITEM_SIMPLE_6                = (int)ItemType.ITEM_6;

    /// <summary>
    /// Duration of the scale-to-zero tween in `PlayItemDestroyAnimation`, after which
    /// `EndItemDestroing` runs.
    /// </summary>
    private  readonly float DESTROY_TIME_ANIMATION                       = 0.2f;
    private  readonly float FADE_IN_TIME                                 = 0.15f;

    /// <summary>
    /// Duration of the swap move and of the trail move. The scale pulse in the private
    /// `PlaySwapAnimation` is 0.085 s up plus 0.085 s back, which adds up to the same 0.17 s.
    /// </summary>
    private const  float  TIME_SWAP_ANIMATION                      = 0.17f;  

    /// <summary>
    /// Booster appear timing: the scale-in takes `TIME_CREATE_BOOSTER` (0.4 s), then
    /// `ResetAppearProcessWithDelay` waits 0.9 − 0.4 = 0.5 s, so the appear flag clears 0.9 s after
    /// the animation starts.
    /// </summary>
    private readonly float TIME_DELAY_DESTROY_BOOSTER                    = 0.9f;
    private readonly float TIME_CREATE_BOOSTER                           = 0.4f;

    /// <summary>
    /// Scale the swapping item drawn on top grows to mid-swap; the other item shrinks to the 0.75
    /// scale below.
    /// </summary>
    private readonly Vector3  SWAP_SCALE_FIRST_ITEM                      = new Vector3(1.25f, 1.25f, 1.25f);

    private readonly Vector3 SWAP_SCALE_SECOND_ITEM                      = new Vector3(0.75f, 0.75f, 0.75f);

    private readonly float HINT_TIME                                     = 1.2f;
    private readonly float HINT_ITEM_SCALE                               = 1.03f;
    private readonly float HINT_COMBO_ITEM_ITEM_SCALE                    = 1.3f;
    private readonly float HINT_ITEM_CHANGE_ITEM_BY_BOOSTER_SCALE        = 1.2f;
    /// <summary>
    /// Hint offsets are fractions of a cell: 12% of `CELL_SIZE` for the looping move hint and 20%
    /// for the "can't move" nudge.
    /// </summary>
    private readonly float HINT_ITEM_MOVE                                = 0.12f * GameBoardCell.CELL_SIZE;
    private readonly float HINT_ITEM_CANT_MOVE_TO_DIRECTION_X            = 0.2f * GameBoardCell.CELL_SIZE;
    /// <summary>
    /// Squash factor for the "can't move" hint, applied only along the axis of the attempted
    /// direction.
    /// </summary>
    private readonly float HINT_ITEM_SCALE_CANT_MOVE_TO_DIRECTION        = 0.92f;
    private readonly float HINT_TIME_CANT_MOVE_TO_DIRECTION              = 0.2f;

    /// <summary>
    /// Set on pointer down and cleared on pointer up and in `Init`. `OnPointerExit` ignores exits
    /// unless this is set, so only a drag that began on this item produces a direction hint.
    /// </summary>
    private bool          m_IsItemMouseDown;
    /// <summary>
    /// True while the fall coroutine runs. `SyncUpdate` uses it to snap the item back to the cell
    /// centre if the item can move again before the coroutine ends.
    /// </summary>
    private bool          m_IsFalling;
    /// <summary>
    /// While true, `SyncUpdate` skips the inherited movement, tap input is refused, and
    /// `IsGamePieceStableOnGameboard` reports false.
    /// </summary>
    protected bool        IsAnimating                    { get; private set; }
    public bool           IsSwappedItem                  { get; private set; }
    public bool           IsHintItem                     { get; private set; }
    /// <summary>
    /// Tween handles are kept so that `KillDoTween` can stop them before the pooled object is
    /// reused or despawned.
    /// </summary>
    protected Tweener    DoTweener                       { get; private set; }
    protected Tweener    DoTweenerSwap                   { get; private set; }
    protected Tweener    DoTweenerReshuffle              { get; private set; }
    protected Tweener[]  DoTweenerHint                   { get; private set; }
    /// <summary>
    /// While set, `DestroyGamePiece` refuses to destroy this item. It is cleared by
    /// `UnBlockedFromComboItemCharged`, `ResetShakedByChargedComboItem` and `Init`.
    /// </summary>
    private bool          IsShakedByChargedComboItem     { get; set; }
    /// <summary>
    /// When set, destruction skips the scale-out and the plain destroy effect, and
    /// `EndItemDestroing` plays the combo-creation animation toward this transform instead.
    /// </summary>
    private Transform     TransformForCreateComboItem    { get; set; }
    /// <summary>
    /// Legacy `Animation` taken from a child and looked up only on the first `Init` of this object.
    /// It may be null, and every use checks for that.
    /// </summary>
    private Animation     m_ItemResetSwapFallAnimation;

    /// <summary>
    /// Must be called each time the object is taken from the pool. `itsFirstTimeGameBoardGenerate`
    /// wins over `isImmediatelyGenerateInCell`, and `showBoosterAppearAnimation` only matters when
    /// the item is generated immediately.
    /// </summary>
    public virtual void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        // Kills tweens first, since a pooled object may still carry tweens from its previous life
        // that would keep moving or scaling it.
        KillDoTween();
        base.Init(itemLife, hostingCell.CellTransform);
        IsAnimating      = false;
        m_IsFalling      = false;
        SetHostingCell(hostingCell);
        // The type is set before the sprite lookup below, which reads `Type`.
        SetType(type);
        SetIsSensitiveToForces(true); 
        IsSwappedItem                  = false;
        IsHintItem                     = false;
        IsShakedByChargedComboItem     = false;
        TransformForCreateComboItem    = null;

        if (m_SpriteRenderer)
        {
            m_SpriteRenderer.sprite = Match3Manager.Instance.GamePieceInstance.GetItemSprite(Type);   
        }

        if (m_ItemResetSwapFallAnimation == null)
        {
            m_ItemResetSwapFallAnimation = GetComponentInChildren<Animation>();
        }

        // Restores full scale, because the previous life may have ended with the destroy tween at
        // scale zero or the booster appear starting from zero.
        this.m_Transform.localScale = Vector3.one;
      
        // Items created with the initial board, or generated straight into a cell, are stable at
        // once and send no falling notification.
        if (itsFirstTimeGameBoardGenerate)
        {
            SetPieceIsStable(true);
            SetIsNeedFallingNotify(false);
        }
        else if (isImmediatelyGenerateInCell)
        {
            SetPieceIsStable(true);
            SetIsNeedFallingNotify(false);
            if (showBoosterAppearAnimation)
            {
                SetIsAppearProcess(true);
                // The booster starts at scale zero and grows in; `IsAnimating` stays true until
                // the scale-in completes.
                ScaleAndPlayEffectStartAnimation();
            }
        }
        else
        {
            // Spawned one cell above its host at the z of its sorting layer, marked unstable so
            // the inherited movement drops it in, and set to notify on landing while its alpha
            // fades from 0 to 1.
            this.m_Transform.localPosition = new Vector3(0, GameBoardCell.CELL_SIZE, Match3Manager.GetZPositionByLayer(m_SpriteRenderer.sortingLayerName));
            SetPieceIsStable(false);
            SetIsNeedFallingNotify(true);
            FadeInItem();      
        }
        m_IsItemMouseDown = false;
    }

    public override void SyncUpdate()
    {
        // A piece being destroyed is pulled toward its cell centre every frame, whatever the other
        // flags say.
        if (IsDestroyingProcess)
        {
            MoveGameBoardPieceToCenterCellInDestroyingProcess();
        }
        // If the fall animation is still playing but the item can move again, it snaps to the cell
        // centre (keeping z) and both flags clear, so the inherited movement resumes this frame.
        // The coroutine still calls `OnItemFallen` when its wait ends.
        if (m_IsFalling && ItemHasPotentialAbilityToMove())
        {
            m_Transform.localPosition = new Vector3(0, 0, m_Transform.localPosition.z);
            m_IsFalling               = false;
            IsAnimating               = false;
        }
        
        // Each of these early returns leaves the transform to a running tween (fall, destroy, swap
        // or hint) instead of the inherited movement.
        if (IsAnimating)
            return;

        if(IsSwappedItem)
            return;  

        if(IsHintItem)
            return;

        base.SyncUpdate();
    }
    public void SetSwappedItem(bool value)
    {
        IsSwappedItem = value;

        // Swapping a non-combo item cancels its appear state, so a booster still finishing its
        // appear animation keeps it only if its type is `ITEM_COMBO_S` or higher.
        if (value && IsAppearProcess && this.Type < (int)ItemType.ITEM_COMBO_S)
        {
            SetIsAppearProcess(false);
        }
    }

    public void PlayResetSwapAnimation(Direction direction)
    {
        if (m_ItemResetSwapFallAnimation != null)
        {
            // The clip name depends on both the item type and the swipe direction; nothing plays
            // if no `Animation` child was found.
            string itemRessetSwapAnimation = Match3Manager.Instance.GamePieceInstance.GetItemRessetSwapAnimation((ItemType)Type,direction);
            m_ItemResetSwapFallAnimation.Play(itemRessetSwapAnimation);
        }
    }
    //CALLBACK GamePiece
    protected sealed override void PieceFallingNotify()
    {
        // A covered item only plays its cover's sound. The fall clip, the 0.25 s animating window
        // and `OnItemFallen` happen only for uncovered items.
        if (HasChildCover)
        {
            WrapperMatch3Sound.Instance.PlaySound_TapFallCover(GetTopCover().GetCoverType());
        }
        else
        {
            WrapperMatch3Sound.Instance.PlaySound_FallItem((ItemType)Type);
            StartCoroutine(PlayFallAnimationAndNotifyMechanicsCorountine());
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The press is recorded even when tapping is refused, but `OnPointerExit` checks
        // `IsCanTapForItem` again before hinting.
        m_IsItemMouseDown = true;
        if(IsCanTapForItem())
            Match3Manager.Instance.GameBoard.Mechanics.OnItemDown(this);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {    
        // A tappable item forwards the enter to the mechanics; otherwise an item that passes the
        // looser check (for example a covered one) may get the "can't move" hint.
        if(IsCanTapForItem())
            Match3Manager.Instance.GameBoard.Mechanics.OnItemEnter(this);
        else if(IsCanTapForItemWithCoverOrSpecialItemType())
        {
            // Sound and the cover's hint play only when the mechanics reports that it showed the
            // hint.
            if (Match3Manager.Instance.GameBoard.Mechanics.OnTryShowHintItemCantMoveToDirection(this))
            {
                PlaySoundTapItem();
                if(HasChildCover)
                    GetTopCover().ShowHintCantMove();
            }
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_IsItemMouseDown = false;
        if (IsCanTapForItem())
            Match3Manager.Instance.GameBoard.Mechanics.OnItemUp(this);
        else if (IsCanTapForItemWithCoverOrSpecialItemType())
        {
            // Unlike on enter, the mechanics' result is ignored here, so the tap sound plays on
            // every qualifying release.
            Match3Manager.Instance.GameBoard.Mechanics.OnTryShowHintItemCantMoveToDirection(this);
            PlaySoundTapItem();
            if(HasChildCover)
                GetTopCover().ShowHintCantMove();
        }
        else if(Match3Manager.Instance.IsBoosterStateChangeItem)
        {
            PlaySoundTapItem();
        }
    }

    private void PlaySoundTapItem()
    {
        // A covered item sounds like its top cover rather than like the item itself.
        if(HasChildCover)
            WrapperMatch3Sound.Instance.PlaySound_TapFallCover(GetTopCover().GetCoverType());
        else
            WrapperMatch3Sound.Instance.PlaySound_TapItem((ItemType)Type);
    }
    
    public void OnPointerExit(PointerEventData eventData)
    {
        if (!m_IsItemMouseDown)
            return;

        if (IsCanTapForItem() && !IsHintItem)
        {
            // The drag vector runs from the press point to the current point in screen pixels, and
            // the larger component picks the axis, with ties going horizontal. Example: delta (30,
            // −50) gives 30 < 50, so the axis is vertical; deltaY < 0, so the direction is Down.
            float deltaX = eventData.position.x - eventData.pressPosition.x;
            float deltaY = eventData.position.y - eventData.pressPosition.y;

            if (ABS(deltaX) >= ABS(deltaY))
            {
                Direction direction = deltaX > 0 ? Direction.Right : Direction.Left;
                TryShowHintMoveToDirection(direction);
            }
            else
            {
                Direction direction = deltaY > 0 ? Direction.Up : Direction.Down;
                TryShowHintMoveToDirection(direction);
            }
        }
    }

    private void TryShowHintMoveToDirection(Direction direction)
    {
        // Shows the squash-and-nudge hint only when the neighbour is missing, doesn't exist, or is
        // empty; in every other case this method does nothing.
        GameBoardCell cell = Match3Manager.Instance.GameBoard.GetNeighbourCellByDirection(HostingCell, direction);
        if (cell == null || !cell.IsExistCell || !cell.HasContent)
        {
            ShowHintCantMoveToDirection(direction);
        }
    }
    
    private float ABS(float value)
    {
        // Plain absolute value for the drag comparison; zero maps to zero.
        return value >= 0 ? value : -value;
    }
    //DESTROY
    protected override void OnDestroyingGamePiece()
    {
        // Marks the item unstable and animating before the animation starts, so input and
        // `SyncUpdate` movement stop for the rest of the destroy.
        SetPieceIsStable(false);
        IsAnimating = true;
        PlayDestroyingAnimation();
    }
    protected virtual void PlayDestroyingAnimation()
    {
        // This call's result decides whether the destroy effect and the scale-out are skipped.
        // `EndItemDestroing` makes the same call with both flags true, then again with both false.
        bool isDestoyItemIsVictoryItem = Match3Manager.Instance.CheckOrAddVictoryItem((ItemType)Type, false, m_Transform, false);

        // If a combo item can be generated in this cell, the combo-creation effect replaces any
        // destroy effect.
        if (Match3Manager.Instance.GameBoard.Mechanics.CanGenerateComboItemInThisCell(this))
        {
            GameObject gameObject = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsCreateComboItemPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            Effects effects = gameObject.GetComponent<Effects>();
            effects.Init(HostingCell.CellTransform);
        }
        else if (!isDestoyItemIsVictoryItem)
        {
            GameObject gameObject = null;
            // Effect choice: no destroyer and no combo target gives the plain effect; the charged
            // combo gives its own effect; anything else gives the combo-item effect. That includes
            // `NONE` with a combo target.
            if (WhoDestroyMe == WhoDestroyMeType.NONE && TransformForCreateComboItem == null)
            {
                gameObject = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyItem(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            }
            else if (WhoDestroyMe == WhoDestroyMeType.ITEM_COMBO_CHARGED)
            {
                gameObject = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyItemByChargedItem(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            }
            else
            {
                gameObject =SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyItemByComboItem(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            }
            
            if (gameObject)
            {
                Effects effects = gameObject.GetComponent<Effects>();
                effects.Init(HostingCell.CellTransform);
            }
        }

        // Victory items and items feeding a combo skip the scale-out and finish in this call; all
        // others finish when the scale tween completes.
        if(isDestoyItemIsVictoryItem || TransformForCreateComboItem != null)
        {
            EndItemDestroing();
        }
        else
            PlayItemDestroyAnimation() ;
    }
    
    protected virtual void PlayItemDestroyAnimation()
    {
        DoTweener = m_Transform.DOScale(0, DESTROY_TIME_ANIMATION).OnComplete(() =>
        {
            EndItemDestroing();
        });
    }

    protected void EndItemDestroing()
    {
        // The cell is emptied and the mechanics notified only while a host cell is still set.
        if (HostingCell)
        {
            HostingCell.SetContent(null);
            Match3Manager.Instance.GameBoard.Mechanics.OnItemDestroyed(this);
        }
        
        Match3Manager.Instance.CheckOrAddVictoryItem((ItemType)Type, true,  m_Transform, true);

        // The combo-creation animation plays only for a non-victory item with a combo target set
        // by `SetTransformForGenerateComboItemWhenDeatroyItem`.
        if (!Match3Manager.Instance.CheckOrAddVictoryItem((ItemType)Type, false, m_Transform, false) && TransformForCreateComboItem != null)
        { 
            Match3Manager.Instance.CreateAnimationWhenGenerateComboItem((ItemType)Type, m_Transform, TransformForCreateComboItem);
        }
        // Tweens and the shiny reflect are reset before despawning, because the pooled object will
        // be reused through `Init`.
        KillDoTween();
        if (GamePieceShinyReflect != null)
        {
            GamePieceShinyReflect.ResetGamePieceShinyReflect();
        }
        SimplePool.Despawn(this.gameObject);
    }
    //NOTIFY 
    private IEnumerator PlayFallAnimationAndNotifyMechanicsCorountine()
    {
        if (m_ItemResetSwapFallAnimation != null)
        {
            string itemFallAnimation = Match3Manager.Instance.GamePieceInstance.GetItemFallAnimation((ItemType)Type);
            // Forces the fall clip to normal playback speed before it plays.
            m_ItemResetSwapFallAnimation[itemFallAnimation].speed = 1;
            m_ItemResetSwapFallAnimation.Play(itemFallAnimation);
        }
        // Holds the item for 0.25 s. `SyncUpdate` may clear these flags earlier, but
        // `OnItemFallen` is still called only after the full wait.
        IsAnimating = true;
        m_IsFalling = true;
        yield return new WaitForSeconds(0.25f);
        IsAnimating = false;
        m_IsFalling = false;
        Match3Manager.Instance.GameBoard.Mechanics.OnItemFallen(this);
    }
    
    //ANIMATION CREATING
    private void FadeInItem()
    {
        // Alpha is forced to 0 first, so the 0.15 s fade always starts from invisible, whatever
        // colour the pooled sprite kept.
        Color          newColor = m_SpriteRenderer.color;
        newColor.a              = 0f;  
        m_SpriteRenderer.color   = newColor;
        DoTweener               = m_SpriteRenderer.DOFade(1, FADE_IN_TIME);
    }

    private void ScaleAndPlayEffectStartAnimation()
    {
        // Starts from scale zero; `IsAnimating` blocks input and movement until the grow tween
        // completes.
        m_Transform.localScale = Vector3.zero;
        this.IsAnimating = true;
        DoTweener = m_Transform.DOScale(Vector3.one, TIME_CREATE_BOOSTER).OnComplete(() =>
        {
            // `TIME_DELAY_DESTROY_BOOSTER - TIME_CREATE_BOOSTER` is 0.9 − 0.4 = 0.5 s of extra
            // wait before the appear flag clears.
            ResetAppearProcessWithDelay(TIME_DELAY_DESTROY_BOOSTER - TIME_CREATE_BOOSTER);
            this.IsAnimating = false;
        });
    }
    
    private void ResetAppearProcessWithDelay(float time)
    {
        // A scale tween from one to one acts as a timer. Keeping it in `DoTweener` lets
        // `KillDoTween` cancel the pending `SetIsAppearProcess(false)`.
        DoTweener = m_Transform.DOScale(Vector3.one, time).OnComplete(() =>
        {
            SetIsAppearProcess(false);
        });
    }
    
    /// <summary>
    /// On the first swap `item_1` goes up 2 sorting orders and grows to 1.25 while the other item
    /// goes down 2 and shrinks to 0.75; on the swap back the roles flip. Example: both start at
    /// order 0, so `item_1` goes to 2 and `item_2` to −2. Each swap's completion sets order 0
    /// again.
    /// </summary>
    public void PlaySwapAnimation(Item item_1, Item item_2, bool isFirstSwap)
    {
        if (this == item_1)
        {
            m_SpriteRenderer.sortingOrder = isFirstSwap == true ? m_SpriteRenderer.sortingOrder + 2 : m_SpriteRenderer.sortingOrder - 2;
            if (isFirstSwap)
                PlaySwapAnimation(SWAP_SCALE_FIRST_ITEM, isFirstSwap);
            else
                PlaySwapAnimation(SWAP_SCALE_SECOND_ITEM, isFirstSwap);
        }
        else
        {
            m_SpriteRenderer.sortingOrder = isFirstSwap == true ? m_SpriteRenderer.sortingOrder - 2 : m_SpriteRenderer.sortingOrder + 2;
            if (isFirstSwap)
                PlaySwapAnimation(SWAP_SCALE_SECOND_ITEM, isFirstSwap);
            else
                PlaySwapAnimation(SWAP_SCALE_FIRST_ITEM, isFirstSwap);
       } 
    }

    /// <summary>
    /// Scales up to `middleScaleVector` in 0.085 s, then back to one in 0.085 s, while moving to
    /// the anchored position over `TIME_SWAP_ANIMATION`.
    /// </summary>
    private void PlaySwapAnimation(Vector3 middleScaleVector, bool isFirstSwap)
    {
        DoTweener = this.m_Transform.DOScale(middleScaleVector, 0.085f).OnComplete(() =>
                                   {
                                       DoTweener = m_Transform.DOScale(Vector3.one, 0.085f);
                                   });

        Vector3 pos = GetAnchoredPosition();
        
        // The enlarged item adds its layer's z offset to both its current and target positions, so
        // it keeps that depth for the whole move.
        if (middleScaleVector == SWAP_SCALE_FIRST_ITEM)
        {
            m_Transform.localPosition = new Vector3(m_Transform.localPosition.x, m_Transform.localPosition.y, m_Transform.localPosition.z + Match3Manager.GetZPositionByLayer(m_SpriteRenderer.sortingLayerName));
            pos = GetAnchoredPosition() + new Vector3(0, 0, Match3Manager.GetZPositionByLayer(m_SpriteRenderer.sortingLayerName));

            // Only the first swap leaves a trail: a `TrailRenderer` object is instantiated under
            // the host cell at the item's current local x/y and moved to the cell origin. The
            // pooled trail effect follows the item's transform.
            if (isFirstSwap)
            {
                GameObject itemTrailGO = Instantiate(Match3Manager.Instance.GamePieceInstance.GetTrailSwapItemPrefab(), HostingCell.CellTransform);
                itemTrailGO.transform.localPosition = new Vector3(m_Transform.localPosition.x, m_Transform.localPosition.y, 0);
                itemTrailGO.GetComponent<TrailRenderer>().sortingLayerName = Layer.Item.ToString();
                itemTrailGO.GetComponent<TrailRenderer>().sortingOrder = 3;
                
                GameObject gameObject = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsSwapItemPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
                Effects effects = gameObject.GetComponent<Effects>();
                effects.Init(m_Transform, true);
                 
                itemTrailGO.transform.DOLocalMove(Vector3.zero, TIME_SWAP_ANIMATION).OnComplete(() =>
                                                                                        {
                                                                                            // When the trail arrives, the effect is returned to
                                                                                            // the pool and the trail's sorting order drops to
                                                                                            // −1.
                                                                                            if (effects)
                                                                                                effects.Stop(Match3Manager.Instance.GamePoolTransform);
                                                                                            itemTrailGO.GetComponent<TrailRenderer>().sortingOrder = -1;
                                                                                        });
            }
        }

        // On arrival the item snaps exactly to its anchor, resets its sorting order and scale,
        // records the stop time and reports to `OnGamePieceStopSwap`.
        DoTweenerSwap = this.m_Transform.DOLocalMove(pos, TIME_SWAP_ANIMATION).OnComplete(() =>
                                                                                    { 
                                                                                        SetGamePieceStopMovementTime();
                                                                                        m_Transform.localPosition = GetAnchoredPosition();
                                                                                        this.m_SpriteRenderer.sortingOrder = 0;
                                                                                        m_Transform.localScale = Vector3.one;
                                                                                        Match3Manager.Instance.GameBoard.Mechanics.OnGamePieceStopSwap(this);
                                                                                    });
    }
    
    //MATCH-CHECKING
    protected override void OnLifeDowngrade()
    {
        // Order on each life loss: marathon event count, destroy sound for the remaining life, the
        // tile or carpet under the cell, neighbour content, walls, then a request to update the
        // board.
        Match3Manager.Instance.AddDestroyItemForGameEventMarathone(this.Type, this.m_Transform);
        WrapperMatch3Sound.Instance.PlaySound_DestroyItem((ItemType)Type, LifeGameBoardPiece);
        HostingCell.DestroyTileOrCreateCarpet();
        TryDestroyNeightbourContent(WhoDestroyMe, HostingCell);
        TryDestroyWalls();
        Match3Manager.Instance.SetIsNeedUpdateGameBoard(true);
    }

    protected virtual void TryDestroyWalls()
    {
        // Virtual hook so that derived items can change or suppress wall destruction.
        DestroyWalls();
    }
    
    /// <summary>
    /// Freezes the item for the charged combo's shake. An item that is off its anchor first moves
    /// there, and the shake then uses the remaining time.
    /// </summary>
    public void BlockedFromComboItemCharged(float timeShake, System.Action callBack = null)
    {
        SetPieceIsStable(false);
        IsAnimating = true;
        IsShakedByChargedComboItem = true;

        if (!IsStable)
        {
            // The move time is distance / `MovementSpeed`, capped at `timeShake`. Example:
            // distance 0.5 at speed 5 gives 0.1 s; with `timeShake` 0.6 the item then shakes for
            // 0.5 s before `callBack` runs.
            float moveTime = Mathf.Abs(Vector3.Distance(m_Transform.localPosition, GetAnchoredPosition()))/MovementSpeed;
            moveTime = moveTime <= timeShake ? moveTime : timeShake;
            DoTweener = m_Transform.DOLocalMove(GetAnchoredPosition(), moveTime).OnComplete(() =>
                                                   {
                                                       ShakeItem(timeShake - moveTime, callBack);
                                                   });
        }
        else
        {
            // Shakes in place for the full time with vibrato 10, randomness 90, no snapping and
            // fade-out.
            DoTweener = m_Transform.DOShakePosition(timeShake, ComboItemCharged.SHAKE_SIZE, 10, 90f, false, true);
        }
    }

    private void ShakeItem(float timeShake, System.Action callBack)
    {
        DoTweener = m_Transform.DOShakePosition(timeShake, ComboItemCharged.SHAKE_SIZE, 10, 90f, false, true).OnComplete(() =>
        {
            // `callBack` is optional, so it is invoked only when it is not null.
            callBack?.Invoke();
        });
    }
    public void UnBlockedFromComboItemCharged()
    {
        // Reverses the three flags set by `BlockedFromComboItemCharged`.
        SetPieceIsStable(true);
        IsAnimating = false;
        IsShakedByChargedComboItem = false;
    }
    private void DestroyWalls()
    {
        // Walls are stored as right and bottom walls on each cell, so the four sides of this item
        // are the top cell's bottom wall, the left cell's right wall, and this cell's own right
        // and bottom walls.
        GameBoardCell topCell = HostingCell.GameBoard.GetNeighbourTopCell(HostingCell);
        GameBoardCell leftCell = HostingCell.GameBoard.GetNeighbourLeftCell(HostingCell);
        if (topCell)
            topCell.DestroyBottomWall();
        if (leftCell)
            leftCell.DestroyRightWall();
        HostingCell.DestroyRightWall();
        HostingCell.DestroyBottomWall();
    }
    
    protected virtual void TryDestroyNeightbourContent(WhoDestroyMeType whoDestroyMeType, GameBoardCell cell)
    {
        GameBoardCell topCell    = HostingCell.GameBoard.GetNeighbourTopCell(HostingCell);
        GameBoardCell rightCell  = HostingCell.GameBoard.GetNeighbourRightCell(HostingCell);
        GameBoardCell bottomCell = HostingCell.GameBoard.GetNeighbourBottomCell(HostingCell);
        GameBoardCell leftCell   = HostingCell.GameBoard.GetNeighbourLeftCell(HostingCell);
        
        // Uses the same wall convention. Only a plain match (`NONE`) or the charged combo reaches
        // the neighbours, and each neighbour gets the direction pointing back at this item (the
        // top neighbour gets Down).
        if (topCell && !topCell.HasBottomWall)
        {
            if (whoDestroyMeType == WhoDestroyMeType.NONE ||
                whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_CHARGED)
            {
                topCell.TryDestroyingContentFromMatch(Type, this, Direction.Down);
            }
        }
        if (rightCell && !HostingCell.HasRightWall)
        {
            if (whoDestroyMeType == WhoDestroyMeType.NONE ||
                whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_CHARGED)
            {
                rightCell.TryDestroyingContentFromMatch(Type, this, Direction.Left);
            }
        }
        if (bottomCell && !HostingCell.HasBottomWall)
        {
            if (whoDestroyMeType == WhoDestroyMeType.NONE ||
                whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_CHARGED)
            {
                bottomCell.TryDestroyingContentFromMatch(Type, this, Direction.Up);
            }
        }
        if (leftCell && !leftCell.HasRightWall)
        {
            if (whoDestroyMeType == WhoDestroyMeType.NONE ||
                whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_CHARGED)
            {
                leftCell.TryDestroyingContentFromMatch(Type, this, Direction.Right);
            }
        }
    }
    
    protected override void VirtualDestroyGameBoardPiece(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = default(Direction))
    {
        // A covered item stops if either of these board flags is set.
        if (HasChildCover)
        {
            if(HostingCell.GameBoard.IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn || HostingCell.GameBoard.IsTravelerOnGameboard)
                return;
        }
        
        // Stops unless at least one of the three board flags is set. Combined with the check
        // above, a covered item continues only when only the tile-block flag is set.
        if(!HostingCell.GameBoard.IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn && 
           !HostingCell.GameBoard.IsTravelerOnGameboard && !HostingCell.GameBoard.IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn)
            return;
        
        base.VirtualDestroyGameBoardPiece(whoDestroyMeType, direction);
        
        // After the base pre-destroy, open-sided neighbours are pre-destroyed under the same wall
        // and destroyer rules as in `TryDestroyNeightbourContent`.
        GameBoardCell topCell    = HostingCell.GameBoard.GetNeighbourTopCell(HostingCell);
        GameBoardCell rightCell  = HostingCell.GameBoard.GetNeighbourRightCell(HostingCell);
        GameBoardCell bottomCell = HostingCell.GameBoard.GetNeighbourBottomCell(HostingCell);
        GameBoardCell leftCell   = HostingCell.GameBoard.GetNeighbourLeftCell(HostingCell);
        
        if (topCell && !topCell.HasBottomWall)
        {
            if (whoDestroyMeType == WhoDestroyMeType.NONE ||
                whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_CHARGED)
            {
                topCell.PreDestroyGameBoardPieceFromMatch(whoDestroyMeType);
            }
        }
        if (rightCell && !HostingCell.HasRightWall)
        {
            if (whoDestroyMeType == WhoDestroyMeType.NONE ||
                whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_CHARGED)
            {
                rightCell.PreDestroyGameBoardPieceFromMatch(whoDestroyMeType); 
            }
        }
        if (bottomCell && !HostingCell.HasBottomWall)
        {
            if (whoDestroyMeType == WhoDestroyMeType.NONE ||
                whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_CHARGED)
            {
                bottomCell.PreDestroyGameBoardPieceFromMatch(whoDestroyMeType);
            }
        }
        if (leftCell && !leftCell.HasRightWall)
        {
            if (whoDestroyMeType == WhoDestroyMeType.NONE ||
                whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_CHARGED)
            {
                leftCell.PreDestroyGameBoardPieceFromMatch(whoDestroyMeType);
            }
        }
    }
    //EXTRA METHOD
    public sealed override bool IsGamePieceItem()
    {
        return true;
    }
    public override bool IsCanGererateCarpetFromGamePiece()
    {
        return true;
    }
    private void KillDoTween()
    {
        // Hint tweens are killed through their array; the three single handles are killed and
        // nulled. `DOTween.Kill(gameObject)` also stops tweens registered with this GameObject as
        // their target or id.
        KillHintTween();
        DoTweener?.Kill();

        DoTweener = null;

        DoTweenerSwap?.Kill();

        DoTweenerSwap = null;

        DoTweenerReshuffle?.Kill();

        DoTweenerReshuffle = null;

        DOTween.Kill(gameObject);
    }

    private void KillHintTween()
    {
        if (DoTweenerHint != null)
        {
            // Slots may be null; for example `SetBoosterChangeItemHint` fills only slot 0.
            for (int i = 0; i < DoTweenerHint.Length; i++)
            {
                if (DoTweenerHint[i] != null)
                {
                    DoTweenerHint[i].Kill();
                    DoTweenerHint[i] = null;   
                }
            }
        }
        DoTweenerHint = null;
    }

    public void ResetHint()
    {
        KillHintTween();
       
        // Killing a tween leaves the transform wherever it was mid-tween, so position and scale
        // are snapped back here.
        m_Transform.localPosition = GetAnchoredPosition();
        m_Transform.localScale    = Vector3.one;
        IsHintItem                = false;
    }

    public void ResetHintDontMoveToDirection()
    {
        // Clears the shared static reference before restoring this item's position and scale.
        HINT_ITEM_CANT_MOVE_TO_DIRECTION = null;
        ResetHint();
    }
    
    public void SetHint(Direction direction)
    {
        KillHintTween();
        IsHintItem = true;
        
        // Slot 0 holds the looping scale pulse and slot 1 the looping nudge; slot 1 stays null for
        // `Direction.None`.
        DoTweenerHint = new Tweener[2];

        // Simple and explosion items pulse gently (1.03); every other type pulses to 1.3.
        float itemScale = IsGamePieceIsSimpleItem() || IsGamePieceIsExplosionItem() ? HINT_ITEM_SCALE : HINT_COMBO_ITEM_ITEM_SCALE;
        DoTweenerHint[0] = m_Transform.DOScale(itemScale, HINT_TIME)
                                      .SetLoops(-1, LoopType.Restart)
                                      .SetEase(Match3Manager.Instance.GamePieceInstance.GetHintAnimationCurve());

        if (direction != Direction.None)
        {
            // x adds `direction.x` while y subtracts `direction.y`, so a positive `direction.y`
            // moves the item down in local space. The offset is 12% of a cell, and -1 loops means
            // it repeats until killed.
            DoTweenerHint[1] = m_Transform.DOLocalMove(new Vector3(m_Transform.localPosition.x + direction.x * HINT_ITEM_MOVE, m_Transform.localPosition.y - direction.y * HINT_ITEM_MOVE,  m_Transform.localPosition.z), HINT_TIME)
                                          .SetLoops(-1, LoopType.Restart)
                                          .SetEase(Match3Manager.Instance.GamePieceInstance.GetHintAnimationCurve());
        }
    }
    public void SetBoosterChangeItemHint()
    {
        // Only the scale pulse is used here; the item doesn't move.
        KillHintTween();
        IsHintItem = true;
        
        DoTweenerHint = new Tweener[2];

        DoTweenerHint[0] = m_Transform.DOScale(HINT_ITEM_CHANGE_ITEM_BY_BOOSTER_SCALE, HINT_TIME)
                                      .SetLoops(-1, LoopType.Restart)
                                      .SetEase(Match3Manager.Instance.GamePieceInstance.GetHintAnimationCurve());
    }
    public void ShowHintCantMoveToDirection(Direction direction)
    {
        KillHintTween();

        IsHintItem = true;
        DoTweenerHint = new Tweener[2];
        
        // Horizontal attempts squash x and vertical ones squash y, to 0.92 over 0.2 s.
        if (direction == Direction.Left || direction == Direction.Right)
        {
            DoTweenerHint[0] = m_Transform.DOScaleX(HINT_ITEM_SCALE_CANT_MOVE_TO_DIRECTION, HINT_TIME_CANT_MOVE_TO_DIRECTION)
                                          .SetEase(Match3Manager.Instance.GamePieceInstance.GetHintCantMoveAnimationCurve());
        }
        else
        {
            DoTweenerHint[0] = m_Transform.DOScaleY(HINT_ITEM_SCALE_CANT_MOVE_TO_DIRECTION, HINT_TIME_CANT_MOVE_TO_DIRECTION)
                                          .SetEase(Match3Manager.Instance.GamePieceInstance.GetHintCantMoveAnimationCurve());
        }

        // A one-shot nudge of 20% of a cell toward the blocked side, using the same y-inversion as
        // `SetHint`. On completion the hint resets and the shared static is cleared.
        DoTweenerHint[1] = m_Transform.DOLocalMove(new Vector3(m_Transform.localPosition.x + direction.x * HINT_ITEM_CANT_MOVE_TO_DIRECTION_X, m_Transform.localPosition.y - direction.y * HINT_ITEM_CANT_MOVE_TO_DIRECTION_X,  m_Transform.localPosition.z), HINT_TIME_CANT_MOVE_TO_DIRECTION)
                                      .SetEase(Match3Manager.Instance.GamePieceInstance.GetHintCantMoveAnimationCurve()).OnComplete(() =>
                                                                                                                                   {
                                                                                                                                       ResetHintDontMoveToDirection();
                                                                                                                                   });
    }
    
    public void MoveItemByReshuffle(bool isMoveImmediately)
    {
        if (isMoveImmediately)
        {
            // Immediate mode snaps the item to its anchor; otherwise a linear tween moves it there
            // in `TIME_RESHUFFLE_MOVE` seconds.
            m_Transform.localPosition = GetAnchoredPosition();
        }
        else
        {
            DoTweenerReshuffle = m_Transform.DOLocalMove(GetAnchoredPosition(), TIME_RESHUFFLE_MOVE).SetEase(Ease.Linear);
        }
    }
    public void SetTransformForGenerateComboItemWhenDeatroyItem(Transform transform)
    {
        // Read during destruction: a non-null value switches the item to the combo-feeding path.
        TransformForCreateComboItem = transform;
    }
    
    /// <summary>
    /// Call `PrepareForMoveByBoosterChange` first and pass the layer it returned as `layer`. Each
    /// point in `pathArray` is in local space, and the item travels linearly through them in
    /// `moveItem` seconds.
    /// </summary>
    public void MoveItemByBoosterChange(Vector3[] pathArray, float moveItem, string layer)
    {
        GameObject       gameObject = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsBoosterChangeItem(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        Effects          effects    = gameObject.GetComponent<Effects>();
        effects.Init(m_Transform, true);
        
        m_Transform.DOLocalPath(pathArray, moveItem, DG.Tweening.PathType.Linear).SetEase(Ease.Linear).OnComplete(() =>
                                                                 {
                                                                     SetGamePieceStopMovementTime();
                                                                     effects.Stop(Match3Manager.Instance.GamePoolTransform);
                                                                     // Restores the saved layer and recomputes z from it,
                                                                     // then unblocks, marks the item stable and reports
                                                                     // it as fallen, so the board treats it like a landed
                                                                     // item.
                                                                     m_SpriteRenderer.sortingLayerName = layer;
                                                                     m_Transform.localPosition = new Vector3(m_Transform.localPosition.x, m_Transform.localPosition.y, Match3Manager.GetZPositionByLayer(m_SpriteRenderer.sortingLayerName));
                                                                     SetIsBlocked(false);
                                                                     SetPieceIsStable(true);
                                                                     Match3Manager.Instance.GameBoard.Mechanics.OnItemFallen(this);
                                                                 });
    }
    public void PrepareForMoveByBoosterChange(out string ITEM_LAYER, string newSortingLayerName, float z)
    {
        // Blocks the item, sets its z, and returns its current sorting layer through `ITEM_LAYER`
        // before switching to `newSortingLayerName`.
        SetIsBlocked(true);
        m_Transform.localPosition = new Vector3(m_Transform.localPosition.x, m_Transform.localPosition.y, z);
        ITEM_LAYER = m_SpriteRenderer.sortingLayerName;
        m_SpriteRenderer.sortingLayerName = newSortingLayerName;
    }
    public WhoDestroyMeType GenerateWhoDestroyMeTypeItem()
    {
        // Maps the five combo types to their destroyer kind. Any other type logs an error and
        // returns `NONE`, which the neighbour logic treats like a plain match.
        switch ((ItemType)Type)
        {
            case ItemType.ITEM_COMBO_S:
                return WhoDestroyMeType.ITEM_COMBO_S;

            case ItemType.ITEM_COMBO_M:
                return WhoDestroyMeType.ITEM_COMBO_M;

            case ItemType.ITEM_COMBO_L:
                return WhoDestroyMeType.ITEM_COMBO_L;

            case ItemType.ITEM_COMBO_XL:
                return WhoDestroyMeType.ITEM_COMBO_XL;

            case ItemType.ITEM_COMBO_CHARGED:
                return WhoDestroyMeType.ITEM_COMBO_CHARGED;
            default:
                Debug.LogError("=== Item GenerateWhoDestroyMeTypeItem not found type = " + (ItemType)Type);
                return WhoDestroyMeType.NONE;
        }
    }

    public override bool IsGamePieceStableOnGameboard()
    {
        // A running fall, destroy, swap-scale or shake keeps the item from counting as stable,
        // even when the base check would pass.
        if (IsAnimating)
            return false;

        return base.IsGamePieceStableOnGameboard();
    }

    /// <summary>
    /// Swipe input needs a stable, uncovered, non-destroying item that is idle, unswapped and in an
    /// unlocked cell while the board allows swaps; in the tutorial only in the cells the step opens.
    /// </summary>
    private bool IsCanTapForItem()
    {
        return IsGamePieceItemAndCanBeSwapped() && Match3Manager.Instance.IsCanSwap && !IsAnimating && !IsSwappedItem && !HostingCell.IsLocked
            && (!Match3Manager.Instance.IsTutorialState || IsTutorialClickableGameBoardPiece);
    }

    private bool IsCanTapForItemWithCoverOrSpecialItemType()
    {
        // Same as `IsCanTapForItem` except that covered items are allowed and the tutorial
        // restriction is not checked.
        return IsStable && !IsDestroyingProcess && Match3Manager.Instance.IsCanSwap && !IsAnimating && !IsSwappedItem && !HostingCell.IsLocked;
    }

    public override bool IsGamePieceItemAndCanBeSwapped()
    {
        // Covered items can't be swapped; `IsCanTapForItem` builds on this check.
        return IsStable && !IsDestroyingProcess && !HasChildCover;
    }

    public override bool IsGamePieceItemAndNotDestroying()
    {
        return !IsDestroyingProcess;
    }

    public sealed override void QuietClear()
    {
        // Clears tweens and the shiny reflect without going through the destroy animation or any
        // mechanics notification.
        KillDoTween();
        if (GamePieceShinyReflect != null)
        {
            GamePieceShinyReflect.ResetGamePieceShinyReflect();
        }
        base.QuietClear();
    }

    public override bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = default(Direction))
    {
        // Returns false without destroying while the charged-combo shake or a swap owns the item;
        // otherwise it pre-destroys before the base destroy.
        if(IsShakedByChargedComboItem)
            return false;
        
        if(IsSwappedItem)
            return false;

        PreDestroyGameBoardPiece(whoDestroyMeType, direction);  
        return base.DestroyGamePiece(cell, whoDestroyMeType, direction);
    }

    public void ResetShakedByChargedComboItem()
    {
        // Clears only the shake flag; stability and `IsAnimating` are left as they are.
        IsShakedByChargedComboItem = false;
    }

    //GamePiece
    public sealed override bool IsGamePieceIsSimpleItem()
    {
        // Any positive type value counts; zero and negative types don't.
        if (Type > 0)
        {
            return true;
        }
        return false;
    }
    //GamePiece
    public sealed override bool IsGamePieceIsExplosionItem()
    {
        // Exactly these six bomb types count as explosion items; `SetHint` gives them the same
        // gentle pulse as simple items.
        if (Type == (int)ItemType.ITEM_BOMB ||
            Type == (int)ItemType.ITEM_BOMB_3x3 ||
            Type == (int)ItemType.ITEM_BOMB_5x5 ||
            Type == (int)ItemType.ITEM_BOMB_RAND_2 ||
            Type == (int)ItemType.ITEM_BOMB_RAND_4 ||
            Type == (int)ItemType.ITEM_BOMB_RAND_6)
        {
            return true;
        }
        return false;
    }

    public virtual int GetItemTypeForDestroyByComboItem()
    {
        // The base item reports 0; derived items can override this.
        return 0;
    }
}
