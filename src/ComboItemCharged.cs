/*
 * A charged combo item that, when its life drops while marked for lightning, chooses a target item
 * type and collects every matching, not-yet-destroying item on the board. It sorts them nearest
 * first and strikes them one after another with lightning, then destroys them all once the charged
 * item's 3-second block ends. SetColorItemType, or a hammer or pre-reward destroy, sets that mark.
 * The target type stays registered on the GameBoard until DestroyChargedItem removes it, which
 * lets SetRandomItemType skip types another charged item is already clearing. DestroyAllField
 * instead destroys this item and a second charged item and launches a board-wide wave explosion,
 * and taps are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class ComboItemCharged : ComboItem
{
    /// <summary>
    /// Animator speed used while the lightning sequence plays.
    /// </summary>
    public const float DESTROY_ANIMATION_SPEED = 3f;
    public static readonly float SHAKE_SIZE = GameBoardCell.CELL_SIZE * 0.2f;
    /// <summary>
    /// Total length of the lightning sequence in seconds; it is also the block time for the charged
    /// item.
    /// </summary>
    private static readonly float TIME_ANIMATION_COMBO_ITEM_CHARGED = 3f;
    /// <summary>
    /// Pause between consecutive lightning strikes unless there are too many targets to fit.
    /// </summary>
    private static readonly float TIME_DELAY_LIGHTING = 0.08f;

    /// <summary>
    /// 0 means no target type has been chosen yet.
    /// </summary>
    private int m_ItemTypeForDestroy;

    private List<Item> m_AllItemOnGameBoardThisTypeList;
    private List<Item> m_ItemToDestroyList;
    private List<Lightning> m_LightningList;
    private Effects m_Effects;

    /// <summary>
    /// When true, OnLifeDowngrade runs the lightning sequence and PlayDestroyingAnimation does
    /// nothing.
    /// </summary>
    private bool m_DestroyItemWithLighting;
    /// <summary>
    /// Once set, this flag stays true until the next Init or lightning run ends.
    /// </summary>
    private bool m_IsNeedGenerateCarpet;

    public sealed override void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        base.Init(itsFirstTimeGameBoardGenerate, hostingCell, itemLife, type, isImmediatelyGenerateInCell, showBoosterAppearAnimation);
        m_DestroyItemWithLighting = false;
        m_ItemTypeForDestroy = 0;

        if (m_Animator != null)
        {
            m_Animator.speed = 1;
        }
        
        m_IsNeedGenerateCarpet = false;
    }

    protected override void PlayDestroyingAnimation()
    {
        // While lightning is pending, the destroy animation is deferred until DestroyChargedItem
        // calls PlayComboItemChargedDestroyAnimation.
        if (!m_DestroyItemWithLighting)
        {
            PlayComboItemChargedDestroyAnimation();
        }
    }

    protected sealed override void OnLifeDowngrade()
    {
        if (m_DestroyItemWithLighting)
        {
            PlayLightningAndDestroyChargedItem();
        }
        else
        {
            base.OnLifeDowngrade();
        }
    }

    public void SetColorItemType(int type)
    {
        m_ItemTypeForDestroy = 0;
        // Positive types and ITEM_TRASH_1 are accepted as targets, and any other value falls back
        // to a random pick.
        if (type > 0 || type == (int)ItemType.ITEM_TRASH_1)
        {
            m_ItemTypeForDestroy = type;
        }
        else
        {
            SetRandomItemType();
        }
        // The mark is set even when the random pick found nothing;
        // PlayLightningAndDestroyChargedItem retries the pick if the type is still 0.
        m_DestroyItemWithLighting = true;

    }

    public void CheckGenerateCarpet(GameBoardCell cell)
    {
        if (!m_IsNeedGenerateCarpet)
        {
            // Either cell allowing a carpet is enough to set the flag.
            if (cell.IsCanLayOutCarpet() || HostingCell.IsCanLayOutCarpet())
            {
                m_IsNeedGenerateCarpet = true;
            }
        }
    }

    private void SetRandomItemType()
    {
        // The list is copied so the shuffle does not reorder the board's own spawn list.
        List<ItemProbabilityData> newItemsForSpawn = new List<ItemProbabilityData>(Match3Manager.Instance.GameBoard.GameSpawnItems);

        newItemsForSpawn.Shuffle<ItemProbabilityData>();
        // The loop keeps the first shuffled type that is valid and not already being cleared by
        // another charged item. If none qualifies, the type ends at 0.
        for (int i = 0; i < newItemsForSpawn.Count; i++)
        {
            m_ItemTypeForDestroy = (int)newItemsForSpawn[i].type;
            if (m_ItemTypeForDestroy > 0 || m_ItemTypeForDestroy == (int)ItemType.ITEM_TRASH_1)
            {
                if (!Match3Manager.Instance.GameBoard.IsNowDestroyingItemTypeByComboItemCharged(m_ItemTypeForDestroy))
                {
                    break;
                }
            }
            // Reached only for a rejected candidate, because the break skips it.
            m_ItemTypeForDestroy = 0;
        }
    }

    public void DestroyAllField(ComboItemCharged m_ItemToSwap_2)
    {
        Match3Manager.Instance.GameBoard.DisableOccupyNeightbourCellFromDestroyAllGameBoard();

        GameObject explosionEffectLocationGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetWaveItemsExplosionPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        WaveItemsExplosion explosionEffectLocation = explosionEffectLocationGO.GetComponent<WaveItemsExplosion>();

        GameObject effectGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsDestroyComboItemChargedPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        if (effectGO)
        {
            Effects effects = effectGO.GetComponent<Effects>();
            effects.Init(HostingCell.CellTransform, false, null);
        }

        var shockWaveInstance = ShockWave.Get();
        if (shockWaveInstance != null)
        {
            shockWaveInstance.StartIt(HostingCell.CellTransform.position, false, 0.7f, 1.2f, 0.145f, 0.12f);
        }

        // The carpet check covers both cells, and both cells are marked when either allows a
        // carpet.
        CheckGenerateCarpet(m_ItemToSwap_2.HostingCell);
        if (m_IsNeedGenerateCarpet)
        {
            HostingCell.SetIsCanCreateCarpet(true);
            m_ItemToSwap_2.HostingCell.SetIsCanCreateCarpet(true);
        }

        // The line count is the diagonal of a MAX_COLUMN square plus 3. For example, if MAX_COLUMN
        // is 9, sqrt(162) = 12.7, truncated to 12, plus 3 gives 15.
        int linesNumber = (int)Math.Sqrt(GameBoard.MAX_COLUMN * GameBoard.MAX_COLUMN + GameBoard.MAX_COLUMN * GameBoard.MAX_COLUMN) + 1 + 2;
        explosionEffectLocation.Init(linesNumber, HostingCell, WhoDestroyMeType.COMBO_CHARGED_WAVE_EXPLOSION, m_IsNeedGenerateCarpet);
        if (HostingCell)
        {
            GameObject explosionEffectLocationGOComb = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetWaveItemsForceEffectPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            WaveItemsForceEffect explosionEffectLocationComb = explosionEffectLocationGOComb.GetComponent<WaveItemsForceEffect>();

            explosionEffectLocationComb.Init(1, HostingCell, (ItemType)Type);
        }
        
        WrapperMatch3Sound.Instance.PlaySound_Match_XXL_XXL();
        
        // ITEM_COMBO_CHARGED lets DestroyGamePiece pass straight to the base without setting the
        // lightning mark, so neither item starts its own lightning.
        DestroyGamePiece(HostingCell, WhoDestroyMeType.ITEM_COMBO_CHARGED);

        m_ItemToSwap_2.DestroyGamePiece(m_ItemToSwap_2.HostingCell, WhoDestroyMeType.ITEM_COMBO_CHARGED);

        ShowTritoCongrats();
    }

    private void PlayLightningAndDestroyChargedItem()
    {
        if (m_Animator != null)
        {
            m_Animator.speed = DESTROY_ANIMATION_SPEED;
        }

        // This item's own cell gets a carpet; matching target cells are marked in the scan below.
        if (m_IsNeedGenerateCarpet)
        {
            HostingCell.SetIsCanCreateCarpet(m_IsNeedGenerateCarpet);
        }

        WrapperMatch3Sound.Instance.PlaySound_ComboItemXXL_Explosion();

        // The lists are created fresh for each run.
        m_AllItemOnGameBoardThisTypeList = new List<Item>();
        m_LightningList = new List<Lightning>();
        m_ItemToDestroyList = new List<Item>();

        // The type can still be 0 here when a hammer or pre-reward destroy set the mark without
        // SetColorItemType.
        if (m_ItemTypeForDestroy == 0)
        {
            SetRandomItemType();
        }

        GameObject effectGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetEffectsLightningAimPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
        m_Effects = effectGO.GetComponent<Effects>();
        m_Effects.Init(this.m_Transform, true, null);
      
        // The type is registered before the scan so other charged items avoid it; it is removed in
        // DestroyChargedItem.
        Match3Manager.Instance.GameBoard.AddTypeItemForDestroyByComboItemCharged(m_ItemTypeForDestroy);
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;
        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.GetCell(column, row) != null && gameBoard.GetCell(column, row).HasContent && gameBoard.GetCell(column, row).Content.IsGamePieceItemAndNotDestroying())
                {
                    // An ITEM_TRASH_1 target also collects ITEM_TRASH_2 and ITEM_TRASH_3 through
                    // IsTrashContent.
                    if (gameBoard.GetCell(column, row).Content.Type == m_ItemTypeForDestroy || IsTrashContent(gameBoard.GetCell(column, row).Content.Type))
                    {
                        m_AllItemOnGameBoardThisTypeList.Add((Item)gameBoard.GetCell(column, row).Content);
                        if (m_IsNeedGenerateCarpet)
                        {
                            gameBoard.GetCell(column, row).SetIsCanCreateCarpet(m_IsNeedGenerateCarpet);
                        }
                    }
                }

            }
        }

        // Targets are sorted nearest first, so the strikes spread outward from this cell.
        m_AllItemOnGameBoardThisTypeList = m_AllItemOnGameBoardThisTypeList.OrderBy(item => Vector3.Distance(item.HostingCell.transform.position, this.HostingCell.transform.position)).ToList();
        StartCoroutine(ShakeItemsCoroutine());

        // DestroyChargedItem is handed over together with the full sequence duration.
        BlockedFromComboItemCharged(TIME_ANIMATION_COMBO_ITEM_CHARGED, DestroyChargedItem);
    }

    private void DestroyChargedItem()
    {
        ShowTritoCongrats();  

        // The item and lightning lists are parallel, because the coroutine adds to both at the
        // same index. Targets whose destroy fails are unblocked so they return to normal play.
        for (int i = 0; i < m_ItemToDestroyList.Count; i++)
        {
            if (m_LightningList[i])
            {
                m_LightningList[i].Destoy();                
            }

            if (m_ItemToDestroyList[i])
            { 
                m_ItemToDestroyList[i].ResetShakedByChargedComboItem();
                if (!m_ItemToDestroyList[i].DestroyGamePiece(m_ItemToDestroyList[i].HostingCell, WhoDestroyMeType.ITEM_COMBO_CHARGED))
                {
                    m_ItemToDestroyList[i].UnBlockedFromComboItemCharged();
                }
            }
        }

        Match3Manager.Instance.GameBoard.RemoveTypeItemForDestroyByComboItemCharged(m_ItemTypeForDestroy);

        m_Effects.Stop(Match3Manager.Instance.GamePoolTransform);

        base.OnLifeDowngrade();
        // PlayComboItemChargedDestroyAnimation clears the target type and the lightning mark
        // before animating.
        PlayComboItemChargedDestroyAnimation();
    }

    private bool IsTrashContent(int type)
    {
        if(m_ItemTypeForDestroy == (int)ItemType.ITEM_TRASH_1)
        {
            if(type == (int)ItemType.ITEM_TRASH_1 || type == (int)ItemType.ITEM_TRASH_2 || type == (int)ItemType.ITEM_TRASH_3)
            {
                return true;
            }
        }

        return false;
    }

    private IEnumerator ShakeItemsCoroutine()
    {
        // If 3 s divided by the count is under 0.08, which means more than 37 targets, every
        // strike fires at once with no wait. For example, 10 targets give 0.3, so strikes are 0.08
        // s apart. With 0 targets the float division gives infinity, and the loop never runs.
        float timeLightningDelay = TIME_ANIMATION_COMBO_ITEM_CHARGED / m_AllItemOnGameBoardThisTypeList.Count < TIME_DELAY_LIGHTING ? 0f : TIME_DELAY_LIGHTING;

        for (int i = 0; i < m_AllItemOnGameBoardThisTypeList.Count; i++)
        {
            // Each target is re-checked because it may have been destroyed during an earlier wait.
            if (m_AllItemOnGameBoardThisTypeList[i] != null && !m_AllItemOnGameBoardThisTypeList[i].IsDestroyingProcess)
            {
                if (m_AllItemOnGameBoardThisTypeList[i].Type == m_ItemTypeForDestroy || IsTrashContent(m_AllItemOnGameBoardThisTypeList[i].Type))
                {
                    m_ItemToDestroyList.Add(m_AllItemOnGameBoardThisTypeList[i]);

                    GameObject LightningGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetLightningPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
                    Lightning lightning = LightningGO.GetComponent<Lightning>();
                    lightning.Init(this.HostingCell, m_AllItemOnGameBoardThisTypeList[i]);
                    m_LightningList.Add(lightning);
                    // The target at index i is struck about i × 0.08 s in and blocked for 3 −
                    // (i+1) × 0.08 s. Its block therefore ends about 2.92 s after the start, just
                    // before the charged item's 3 s. For example, index 4 is blocked 2.6 s.
                    m_AllItemOnGameBoardThisTypeList[i].BlockedFromComboItemCharged(TIME_ANIMATION_COMBO_ITEM_CHARGED - (i + 1) * timeLightningDelay);

                    if (timeLightningDelay == TIME_DELAY_LIGHTING)
                    {
                        yield return new WaitForSeconds(timeLightningDelay);
                    } 
                }
            }
        }
        
        m_AllItemOnGameBoardThisTypeList.Clear();
    }

    protected void PlayComboItemChargedDestroyAnimation()
    {
        m_ItemTypeForDestroy = 0;        
        m_DestroyItemWithLighting = false;

        PlayItemDestroyAnimation();
    }

    public sealed override bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        // Hammer, charged and pre-reward sources destroy the item. Hammer and pre-reward also set
        // the lightning mark, so the coming life downgrade fires the lightning.
        if (whoDestroyMeType == WhoDestroyMeType.BOOSTER_HUMMER || whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_CHARGED || whoDestroyMeType == WhoDestroyMeType.PRE_REWARD)
        {
            if (whoDestroyMeType == WhoDestroyMeType.BOOSTER_HUMMER || whoDestroyMeType == WhoDestroyMeType.PRE_REWARD)
            {
                m_DestroyItemWithLighting = true;
            }
            return base.DestroyGamePiece(cell, whoDestroyMeType);
        }
        else if (whoDestroyMeType == WhoDestroyMeType.COMBO_CHARGED_WAVE_EXPLOSION ||
            whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_S || whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_M || whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_L || whoDestroyMeType == WhoDestroyMeType.ITEM_COMBO_XL ||
            whoDestroyMeType == WhoDestroyMeType.LINE_HORIZONTAL || whoDestroyMeType == WhoDestroyMeType.LINE_VERTICAL || whoDestroyMeType == WhoDestroyMeType.BLOCK_BIG_EXPLOSION)
        {
            // The sources listed here only destroy the tile under the item or lay a carpet; the
            // item survives. All other sources also return false with no effect.
            if (HostingCell)
            {
                HostingCell.DestroyTileOrCreateCarpet();
            }
        }
        
    return false;
    }

    /// <summary>
    /// Empty override, so taps on a charged item never trigger a double click.
    /// </summary>
    protected sealed override void OnPointerClick()
    {
    }

    public sealed override bool IsGamePieceIsChargedItem()
    {
        return true;
    }

    /// <summary>
    /// After the base virtual destroy, the board is scanned. When neighbour-occupation checks or a
    /// traveler are active, every matching target item is pre-destroyed so those checks account for
    /// the items this charged item will remove.
    /// </summary>
    protected sealed override void VirtualDestroyGameBoardPiece(WhoDestroyMeType whoDestroyMeType = WhoDestroyMeType.NONE, Direction direction = new Direction())
    {
        GameBoard gameBoard = Match3Manager.Instance.GameBoard;
        base.VirtualDestroyGameBoardPiece(whoDestroyMeType, direction);

        for (int column = 0; column < GameBoard.MAX_COLUMN; column++)
        {
            for (int row = 0; row < GameBoard.MAX_ROW; row++)
            {
                if (gameBoard.IsNeedCheckCanOccupyNeightbourCellByBlockOccupantInThisPlayerTurn || gameBoard.IsTravelerOnGameboard || gameBoard.IsNeedCheckCanOccupyNeightbourCellByTileBlockInThisPlayerTurn)
                {
                    if (gameBoard.GetCell(column, row) != null && gameBoard.GetCell(column, row).HasContent && gameBoard.GetCell(column, row).Content.IsGamePieceItemAndNotDestroying())
                    {
                        if (gameBoard.GetCell(column, row).Content.Type == m_ItemTypeForDestroy || IsTrashContent(gameBoard.GetCell(column, row).Content.Type))
                        {
                            gameBoard.GetCell(column, row).Content.PreDestroyGameBoardPieceByComboItem(WhoDestroyMeType.NONE);
                        }

                    }
                }               
            }
        }        
    }

    private void ShowTritoCongrats()
    {
        if (Match3Manager.Instance.IsPlayingState)
        {
            Match3Manager.Instance.ShowTritoCongrats();
        }
    }

    /// <summary>
    /// This returns 0 while no target type is chosen.
    /// </summary>
    public sealed override int GetItemTypeForDestroyByComboItem()
    {
        return m_ItemTypeForDestroy;
    }
}
