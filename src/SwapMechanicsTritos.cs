/*
 * Decides what a swap or a double click does in this SwapMechanics variant. GenerateCombo maps a
 * match shape to the combo piece it creates. SwapWithComboItem first runs the base handling and
 * then branches on whether a piece is charged, an unstable molecule, or neither. Each branch
 * reports the outcome through SwapSuccessful, destroys pieces, and then either counts a turn with
 * PlayerTurn or swaps the pieces back. OnItemDoubleClick resets per-turn board state, detonates a
 * single piece and counts a turn.
 */
using UnityEngine;

public class SwapMechanicsTritos : SwapMechanics
{
    /// <summary>
    /// A 3-long line creates nothing, and lengths 4, 5, 6 and 7 give ITEM_COMBO_S, M, L and XL,
    /// with L shapes of the same count mapped the same way. For example, L_6 returns ITEM_COMBO_L.
    /// Any unlisted type logs an error and returns ITEM_NONE instead of throwing.
    /// </summary>
    protected override ItemType GenerateCombo(ComboItem combo)
    {
        switch (combo.Type)
        {
            case ComboType.HORIZONTAL_3:
            case ComboType.VERTICAL_3:
                return ItemType.ITEM_NONE;
            case ComboType.HORIZONTAL_4:
            case ComboType.VERTICAL_4:
                return ItemType.ITEM_COMBO_S;
            case ComboType.HORIZONTAL_5:
            case ComboType.VERTICAL_5:
            case ComboType.L_5:
                return ItemType.ITEM_COMBO_M;
            case ComboType.HORIZONTAL_6:
            case ComboType.VERTICAL_6:
            case ComboType.L_6:
                return ItemType.ITEM_COMBO_L;
            case ComboType.HORIZONTAL_7:
            case ComboType.VERTICAL_7:
            case ComboType.L_7:
                return ItemType.ITEM_COMBO_XL;
            case ComboType.NONE:
                return ItemType.ITEM_NONE;
            default:
                Debug.LogError("=== SwapMechanics GenerateCombo error, combo type = " + combo.Type);
                return ItemType.ITEM_NONE;
        }
    }

    protected sealed override void SwapWithComboItem(Item m_ItemToSwap_1, Item m_ItemToSwap_2)
    {
        base.SwapWithComboItem(m_ItemToSwap_1, m_ItemToSwap_2);

        // The charged piece is the first item if both are charged; itemToSwap is the other one.
        if (m_ItemToSwap_1.Type == (int)ItemType.ITEM_COMBO_CHARGED || m_ItemToSwap_2.Type == (int)ItemType.ITEM_COMBO_CHARGED)
        {
            Item itemCarged = m_ItemToSwap_1.Type == (int)ItemType.ITEM_COMBO_CHARGED ? m_ItemToSwap_1 : m_ItemToSwap_2;
            Item itemToSwap = itemCarged == m_ItemToSwap_1 ? m_ItemToSwap_2 : m_ItemToSwap_1;

            // Both pieces are charged here, so both casts to ComboItemCharged hold.
            if (itemToSwap.Type == (int)ItemType.ITEM_COMBO_CHARGED)
            {
                SwapSuccessful(true);
                ((ComboItemCharged)m_ItemToSwap_1).DestroyAllField((ComboItemCharged)m_ItemToSwap_2);
                PlayerTurn();
            }
            else if (itemToSwap.Type < (int)ItemType.ITEM_HORIZONTAL_ROCKET)
            {
                SwapSuccessful(true);
                itemToSwap.DestroyGamePiece(itemToSwap.HostingCell, itemToSwap.GenerateWhoDestroyMeTypeItem(), Board.GetDirection(m_ItemToSwap_1.HostingCell, m_ItemToSwap_2.HostingCell));
                PlayerTurn();
            }
            else if (itemToSwap.Type > (int)ItemType.NONE
                    || itemToSwap.Type == (int)ItemType.ITEM_COLOR_BOMB
                    || itemToSwap.Type == (int)ItemType.ITEM_MYSTERY_BOX
                    || itemToSwap.Type == (int)ItemType.ITEM_PANDORA_BOX
                    )
            {
                // If the board is already clearing this type through a charged piece, the pieces
                // swap back and no turn is counted.
                if (!Board.IsNowDestroyingItemTypeByComboItemCharged(itemToSwap.Type))
                {
                    // Unlike the other branches, the matched items are not destroyed here.
                    SwapSuccessful(false);
                    ((ComboItemCharged)itemCarged).CheckGenerateCarpet(itemToSwap.HostingCell);

                    // A color piece becomes the charged piece's target, while the bomb and box
                    // types target ITEM_COLOR_BOMB.
                    if (itemToSwap.Type > (int)ItemType.NONE)
                    {
                        ((ComboItemCharged)itemCarged).SetColorItemType(itemToSwap.Type);
                    }
                    else
                    {
                        ((ComboItemCharged)itemCarged).SetColorItemType((int)ItemType.ITEM_COLOR_BOMB);
                    }
                    // This runs after SetColorItemType, so the charged piece is destroyed with its
                    // target already set.
                    itemCarged.DestroyGamePiece(itemCarged.HostingCell, itemCarged.GenerateWhoDestroyMeTypeItem(), Direction.Null);
                    PlayerTurn();
                }
                else
                {
                    // The pieces swap back without a turn being counted.
                    Swap(m_ItemToSwap_1, m_ItemToSwap_2, false);
                }
            }
            else
            {
                // No rule matches, so the swap is undone and no turn is counted.
                Swap(m_ItemToSwap_1, m_ItemToSwap_2, false);
            }
        }
        else
        {
            // This runs for every swap without a charged piece, before the molecule check.
            CheckSwapBoosterForCreateCarpet(m_ItemToSwap_1, m_ItemToSwap_2);
            if (m_ItemToSwap_1.Type == (int)ItemType.ITEM_UNSTABLE_MOLECULES || m_ItemToSwap_2.Type == (int)ItemType.ITEM_UNSTABLE_MOLECULES)
            {
                Item itemUnstableMolecules = m_ItemToSwap_1.Type == (int)ItemType.ITEM_UNSTABLE_MOLECULES ? m_ItemToSwap_1 : m_ItemToSwap_2;
                Item itemToSwap = itemUnstableMolecules == m_ItemToSwap_1 ? m_ItemToSwap_2 : m_ItemToSwap_1;

                if (itemToSwap.Type == (int)ItemType.ITEM_UNSTABLE_MOLECULES)
                {
                    SwapSuccessful(true);
                    Direction direction = Board.GetDirection(m_ItemToSwap_1.HostingCell, m_ItemToSwap_2.HostingCell);
                    m_ItemToSwap_1.DestroyGamePiece(m_ItemToSwap_1.HostingCell, m_ItemToSwap_1.GenerateWhoDestroyMeTypeItem(), direction);
                    // The second piece fires at right angles to the first, chosen 50/50 because
                    // Random.Range(0, 2) on ints returns 0 or 1. For example, a swap upward sends
                    // it Right or Left.
                    if (direction == Direction.Down || direction == Direction.Up)
                    {
                        int random = Random.Range(0, 2);
                        direction = random == 0 ? Direction.Right : Direction.Left;
                    }
                    else
                    {
                        int random = Random.Range(0, 2);
                        direction = random == 0 ? Direction.Down : Direction.Up;
                    }
                    m_ItemToSwap_2.DestroyGamePiece(m_ItemToSwap_2.HostingCell, m_ItemToSwap_2.GenerateWhoDestroyMeTypeItem(), direction);
                    PlayerTurn();
                }
                else if (itemToSwap.Type < (int)ItemType.ITEM_HORIZONTAL_ROCKET)
                {
                    SwapSuccessful(true);
                    itemUnstableMolecules.DestroyGamePiece(itemUnstableMolecules.HostingCell, itemUnstableMolecules.GenerateWhoDestroyMeTypeItem(),
                        Board.GetDirection(m_ItemToSwap_1.HostingCell, m_ItemToSwap_2.HostingCell));

                    if (itemToSwap.Type != (int)ItemType.ITEM_COMBO_CHARGED)
                        itemToSwap.DestroyGamePiece(itemToSwap.HostingCell, itemToSwap.GenerateWhoDestroyMeTypeItem(),
                        Board.GetDirection(m_ItemToSwap_1.HostingCell, m_ItemToSwap_2.HostingCell));

                    PlayerTurn();
                }
                else
                {
                    // The other piece is neither a molecule nor a type below
                    // ITEM_HORIZONTAL_ROCKET, so only the molecule piece is destroyed, in the swap
                    // direction.
                    Direction direction = Board.GetDirection(m_ItemToSwap_1.HostingCell, m_ItemToSwap_2.HostingCell);
                    SwapSuccessful(true);
                    itemUnstableMolecules.DestroyGamePiece(itemUnstableMolecules.HostingCell, itemUnstableMolecules.GenerateWhoDestroyMeTypeItem(), direction);
                    PlayerTurn();
                }
            }
            else
            {
                // Each piece whose type is below ITEM_HORIZONTAL_ROCKET is destroyed with no
                // direction; the other piece stays.
                SwapSuccessful(true);
                if (m_ItemToSwap_1.Type < (int)ItemType.ITEM_HORIZONTAL_ROCKET) m_ItemToSwap_1.DestroyGamePiece(m_ItemToSwap_1.HostingCell, m_ItemToSwap_1.GenerateWhoDestroyMeTypeItem(), Direction.Null);
                if (m_ItemToSwap_2.Type < (int)ItemType.ITEM_HORIZONTAL_ROCKET) m_ItemToSwap_2.DestroyGamePiece(m_ItemToSwap_2.HostingCell, m_ItemToSwap_2.GenerateWhoDestroyMeTypeItem(), Direction.Null);

                PlayerTurn();
            }
        }
    }

    /// <summary>
    /// swapItem_1 is chosen when its type is below ITEM_HORIZONTAL_ROCKET, otherwise swapItem_2 is
    /// chosen whatever its type. If the other piece's cell has carpet, the chosen piece's cell
    /// tries to create carpet.
    /// </summary>
    private void CheckSwapBoosterForCreateCarpet(Item swapItem_1, Item swapItem_2)
    {
        Item itemBooster = swapItem_1.Type < (int)ItemType.ITEM_HORIZONTAL_ROCKET ? swapItem_1 : swapItem_2;
        Item itemToSwap = itemBooster == swapItem_1 ? swapItem_2 : swapItem_1;

        if (itemToSwap.HostingCell.HasCarpet)
        {
            itemBooster.HostingCell.TryCreateCarpetFromSwapComboItem();
        }
    }

    /// <summary>
    /// Only types below ITEM_HORIZONTAL_ROCKET react. The per-turn resets run before the piece is
    /// destroyed, and the turn is counted last.
    /// </summary>
    public sealed override void OnItemDoubleClick(Item item)
    {
        if (item.Type < (int)ItemType.ITEM_HORIZONTAL_ROCKET)
        {
            Match3Manager.Instance.GameBoard.ResetCheckCanOccupyNeightbourCellInThisPlayerTurn();
            ResetSwapItems();
            Board.ResetFindPossibleCombination();
            Board.ResetCounterComboItemDestroyAndMatchesForOnePlayerTurn();
            item.DestroyGamePiece(item.HostingCell, item.GenerateWhoDestroyMeTypeItem(),Direction.Null);
            Board.PointItemMarker.DeactivateMarkerPoint();
            Match3Manager.Instance.AddPlayerTurn();
        }
    }
}
