/*
 * Runs the swap turn on a match-three board. Pointer events pick a first item and a neighbouring
 * second item, Swap exchanges their hosting cells and starts the animations, and
 * OnGamePieceStopSwap counts the animation ends to decide whether the swap stands or is played
 * back. The fields m_ItemToSwap_1, m_ItemToSwap_2 and m_SwapCounter carry this state from one
 * event to the next, and new down events are ignored while both items are set. A kept swap leads
 * to DestroyMatches, which collects runs of three or more; FoundCombinationForCombo merges
 * crossing runs into ComboItem groups; and TryCreateCombo asks the overridable GenerateCombo for a
 * combo type. The item whose cell will receive that combo is recorded, and OnItemDestroyed spawns
 * the combo once that item is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Механика сwap.
/// </summary>
public class SwapMechanics : GameBoardMechanics
{
    /// <summary>
    /// The first selected item. Once the second item is also set a swap is in flight, and down
    /// events are ignored until ResetSwapItems clears both.
    /// </summary>
    Item m_ItemToSwap_1 = null;
    Item m_ItemToSwap_2 = null;
    /// <summary>
    /// A neighbour pressed while a first item is already selected. A drag promotes it to first item
    /// in OnItemEnter, and SetFirstSwapItem clears it.
    /// </summary>
    Item m_ItemPotentialyToSwap = null;
    /// <summary>
    /// Counts stop-swap callbacks for the pair. It reaches 2 when both items end the forward
    /// animation and 4 when both end a swap-back.
    /// </summary>
    int m_SwapCounter = 0;
    /// <summary>
    /// Pending combos. Each entry names an item whose destruction makes its cell generate
    /// comboType, and OnItemDestroyed consumes the entry.
    /// </summary>
    List<ItemToComboTransformation> m_ItemToComboTransformationList = new List<ItemToComboTransformation>();
    /// <summary>
    /// True between a down and an up event. OnItemEnter and the direction hint act only while it is
    /// set.
    /// </summary>
    bool m_IsItemMouseDown = false;
    /// <summary>
    /// Written as an out value by IsWallOnPath in IsCanSwap and reused for the wall hints.
    /// </summary>
    Direction m_SwapDirection;
    /// <summary>
    /// Scratch list of runs of at least three pieces. Each DestroyMatches call rebuilds it and
    /// FoundCombinationForCombo drains it.
    /// </summary>
    List<List<GameBoardPiece>> m_MatchLineList = new List<List<GameBoardPiece>>();



    #region ==== GENERATE BOARD ====


    /// <summary>
    /// Regenerates the cell until the full-board scan finds no match, so a new board starts without
    /// ready lines. Each retry clears the cell before the base fill runs again.
    /// </summary>
    public override void FillCell(GameBoardCell cell)
    {
        while (true)
        {
            base.FillCell(cell);

            if (IsMatchOnTheBoard())
            {
                cell.ClearFromFirstGameBoardGenerate();
            }
            else
            {
                break;
            }
        }//While
    }

    #endregion


    #region ==== SWAP ====

    /// <summary>
    /// Ignored while a pair is in flight. Pressing a neighbour of the current first item only marks
    /// it as potential, so a release on it can still complete the swap in OnItemUp. Pressing
    /// anything else makes it the new first item. Any shown can't-move hint is reset first.
    /// </summary>
    public override void OnItemDown(Item item)
    {
        if(m_ItemToSwap_1 != null && m_ItemToSwap_2 != null)
        {
            return;
        }

        m_IsItemMouseDown = true;

        if (Item.HINT_ITEM_CANT_MOVE_TO_DIRECTION != null)
        {
            Item.HINT_ITEM_CANT_MOVE_TO_DIRECTION.ResetHintDontMoveToDirection();
        }


        if (m_ItemToSwap_1 != null &&
            m_ItemToSwap_1 != item &&
            Board.IsNeighbourCell(m_ItemToSwap_1.HostingCell, item.HostingCell))
        {
            m_ItemPotentialyToSwap = item;
        }
        else
        {
            SetFirstSwapItem(item);
        }
    }

    /// <summary>
    /// Releasing on a neighbour of the selected item swaps when IsCanSwap allows it. If a wall
    /// blocks the swap, the released item becomes the new first item instead. Example: tap A, then
    /// tap neighbour B; the down on B marks it potential and the up on B swaps A and B.
    /// </summary>
    public override void OnItemUp(Item item)
    {
        m_IsItemMouseDown = false;

        if (m_ItemToSwap_1 != null && 
            m_ItemToSwap_2 == null && 
            m_ItemToSwap_1 != item &&
            Board.IsNeighbourCell(m_ItemToSwap_1.HostingCell, item.HostingCell))
        {
            if (IsCanSwap(m_ItemToSwap_1, item))
            {
                SetSecondSwapItemsAndSwap(item);
            }
            else
            {
                SetFirstSwapItem(item);
            }
        }

        // Reached when exactly one item is selected and no swap has started. It plays the tap
        // sound and puts the marker on that item's cell.
        if (m_ItemToSwap_1 != null && m_ItemToSwap_2 == null)
        {
            WrapperMatch3Sound.Instance.PlaySound_TapItem((ItemType)m_ItemToSwap_1.Type);
            Board.PointItemMarker.ActivateMarkerPoint(m_ItemToSwap_1.HostingCell.transform);
        }
    }

    /// <summary>
    /// A down on a non-item piece only sets the pressed state, so a drag onto it can still show the
    /// hint.
    /// </summary>
    public sealed override void OnGamePieceDown(GameBoardPiece gameBoardPiece)
    {
        if (m_ItemToSwap_1 != null && m_ItemToSwap_2 != null)
        {
            return;
        }

        m_IsItemMouseDown = true;
    }

    public sealed override void OnGamePieceUp(GameBoardPiece gameBoardPiece)
    {
        // The hint check must run before the flag is cleared, because it returns early when the
        // press flag is false.
        OnTryShowHintItemCantMoveToDirection(gameBoardPiece);
       
        m_IsItemMouseDown = false;
    }


    /// <summary>
    /// Shows a direction hint on the first item toward a neighbouring piece. The direction is the
    /// column and row difference: first item at column 3, row 5 and piece at column 4, row 5 give
    /// Direction(1, 0). It returns true for any neighbour, even if a hint is already shown, because
    /// only the single static hint holder can display one.
    /// </summary>
    public sealed override bool OnTryShowHintItemCantMoveToDirection(GameBoardPiece gameBoardPiece)
    {
        if(m_IsItemMouseDown == false)
        {
            return false;
        }

        if(m_ItemToSwap_1 != null && 
            m_ItemToSwap_2 == null)
        {
            if (Board.IsNeighbourCell(m_ItemToSwap_1.HostingCell, gameBoardPiece.HostingCell) == false)
            {
                return false;
            }

            int column = gameBoardPiece.HostingCell.Column - m_ItemToSwap_1.HostingCell.Column;
            int row = gameBoardPiece.HostingCell.Row - m_ItemToSwap_1.HostingCell.Row;

            Board.ResetFindPossibleCombination();

            if (Item.HINT_ITEM_CANT_MOVE_TO_DIRECTION == null)
            {
                Item.HINT_ITEM_CANT_MOVE_TO_DIRECTION = this.m_ItemToSwap_1;
                Item.HINT_ITEM_CANT_MOVE_TO_DIRECTION.ShowHintCantMoveToDirection(new Direction(column, row));
            }

            return true;
        }

        return false;
    }




    /// <summary>
    /// Rejects pairs that are not neighbours and pairs with a wall between their cells. On a wall,
    /// item_1 shows both the wall hint and the item hint, but only when no hint item is registered
    /// yet.
    /// </summary>
    private bool IsCanSwap(Item item_1, Item item_2)
    {
        if (Board.IsNeighbourCell(item_1.HostingCell, item_2.HostingCell) == false)
        {
            return false;
        }

        if (GameBoardCell.IsWallOnPath(item_1.HostingCell, item_2.HostingCell, out m_SwapDirection) == true)
        {
            if (Item.HINT_ITEM_CANT_MOVE_TO_DIRECTION == null)
            {
                Item.HINT_ITEM_CANT_MOVE_TO_DIRECTION = item_1;
                item_1.HostingCell.ShowHintWallCantMoveToDirection(m_SwapDirection);
                Item.HINT_ITEM_CANT_MOVE_TO_DIRECTION.ShowHintCantMoveToDirection(m_SwapDirection);
                
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Choosing a new first item drops any pending potential one.
    /// </summary>
    private void SetFirstSwapItem(Item item_1)
    {
        this.m_ItemToSwap_1 = item_1;
        this.m_ItemPotentialyToSwap = null;
    }

    /// <summary>
    /// Starts the forward swap and zeroes the counter, so OnGamePieceStopSwap counts from 0. It
    /// also hides the tap marker.
    /// </summary>
    private void SetSecondSwapItemsAndSwap(Item item_2)
    {
        this.m_ItemPotentialyToSwap = null;
        this.m_ItemToSwap_2 = item_2;
        Swap(m_ItemToSwap_1, m_ItemToSwap_2, true);

        this.m_SwapCounter = 0;

        Board.PointItemMarker.DeactivateMarkerPoint();
    }

    /// <summary>
    /// Works only during a press. If a neighbour was pressed earlier, it becomes the first item
    /// before the entered item is checked, so a drag that starts on that neighbour swaps from it.
    /// The entered item then completes the swap when IsCanSwap allows.
    /// </summary>
    public sealed override void OnItemEnter(Item item)
    {
        if(m_IsItemMouseDown == false)
        {
            return;
        }

        if (m_ItemToSwap_1 != null &&
            m_ItemPotentialyToSwap != null)
        {
            SetFirstSwapItem(m_ItemPotentialyToSwap);
            m_ItemPotentialyToSwap = null;
        }

        if (m_ItemToSwap_1 &&
            !m_ItemToSwap_2 &&
            IsCanSwap(m_ItemToSwap_1, item))
        {
            SetSecondSwapItemsAndSwap(item);
        }
    }

    /// <summary>
    /// Each fallen item triggers a full-board scan, followed by destruction when a match is found.
    /// </summary>
    public override void OnItemFallen(Item item)
    {
        if (IsMatchOnTheBoard())
        {
            DestroyMatches();
        }
    }


    /// <summary>
    /// Exchanges the two hosting cells; a call with itsFirstSwap false is the swap-back. If either
    /// item is already being destroyed, the pair is dropped without moving. The sound and the
    /// tutorial step fire only on the forward swap.
    /// </summary>
    protected void Swap(Item item1, Item item2, bool itsFirstSwap)
    {
        if (item1.IsDestroyingProcess || item2.IsDestroyingProcess)
        {
            ResetSwapItems();
            return;
        }


        if(itsFirstSwap)
        {
            WrapperMatch3Sound.Instance.PlaySound_Swap();
        }

        // Per-turn combo and match counters and the possible-combination search restart with every
        // swap, including a swap-back.
        Board.ResetCounterComboItemDestroyAndMatchesForOnePlayerTurn();
        Board.ResetFindPossibleCombination();

        // Both cells are read before either SetHostingCell call, so the exchange uses the original
        // positions.
        GameBoardCell cell_0 = item1.HostingCell;
        GameBoardCell cell_1 = item2.HostingCell;

        if (item1 != null)
        {
            item1.SetSwappedItem(true);
        }

        if (item2 != null)
        {
            item2.SetSwappedItem(true);
        }

        item2.SetHostingCell(cell_0, false);
        item1.SetHostingCell(cell_1, false);

        item1.PlaySwapAnimation(item1, item2, itsFirstSwap);
        item2.PlaySwapAnimation(item1, item2, itsFirstSwap);

        if(Match3Manager.Instance.IsTutorialState && itsFirstSwap)
        {
            Match3TutorialManager.Instance.Swap();
        }
    }

    /// <summary>
    /// Hook for swaps where either item has a type below -30. The base version only plays the swap
    /// sound, and the pair stays set unless an override clears it.
    /// </summary>
    protected virtual void SwapWithComboItem(Item m_ItemToSwap_1, Item m_ItemToSwap_2)
    {
        WrapperMatch3Sound.Instance.PlaySound_Swap();
    }



    /// <summary>
    /// Фишка остановила слайтд на доске.
    /// </summary>
    /// <param name="item"></param>
    public sealed override void OnGamePieceStopSwap(Item item)
    {
        // Ignores stop events from items outside the current pair; each pair item that stops adds
        // one to the counter.
        if (!m_ItemToSwap_1 && !m_ItemToSwap_2) return;
        if (item != m_ItemToSwap_1 && item != m_ItemToSwap_2) return;

        if (m_ItemToSwap_1 == item) m_SwapCounter++;
        if (m_ItemToSwap_2 == item) m_SwapCounter++;

        // At 2 the forward animation has ended. A type below -30 on either item goes to
        // SwapWithComboItem. Passing the pair to IsMatchOnTheBoard counts only lines that touch
        // them; with no such line the swap is played back, and the counter then runs on to 4.
        // Otherwise the swap is kept, matches are destroyed and a player turn is counted.
        if (m_SwapCounter == 2)
        {
            m_ItemToSwap_1.SetPieceIsStable(true);
            m_ItemToSwap_2.SetPieceIsStable(true);

            if (m_ItemToSwap_1.Type < -30 || m_ItemToSwap_2.Type < -30)
            {
                SwapWithComboItem(m_ItemToSwap_1, m_ItemToSwap_2);
            }
            else if (!IsMatchOnTheBoard(m_ItemToSwap_1, m_ItemToSwap_2))
            {
                Swap(m_ItemToSwap_1, m_ItemToSwap_2, false);
            }
            else
            {
                SwapSuccessful();
                PlayerTurn();
            }
        }
        else if (m_SwapCounter == 4)
        {
            PlayResetSwapAnimation();
            ResetSwapItems();
        }
    }

    /// <summary>
    /// Clears the pair before DestroyMatches, so destroyed items no longer count as the in-flight
    /// swap. With needDestroyItems false, combos are still built and recorded but no piece is
    /// destroyed.
    /// </summary>
    protected void SwapSuccessful(bool needDestroyItems = true)
    {
        Board.ResetCheckCanOccupyNeightbourCellInThisPlayerTurn();
        ResetSwapItems();
        DestroyMatches(needDestroyItems);
    }

    protected void PlayerTurn()
    {
        Match3Manager.Instance.AddPlayerTurn();
    }

    /// <summary>
    /// Clears the swapped flags, the selection and the counter. m_ItemPotentialyToSwap is left as
    /// it is.
    /// </summary>
    public void ResetSwapItems()
    {
        if (m_ItemToSwap_1 != null)
        {
            m_ItemToSwap_1.SetSwappedItem(false);
        }

        if (m_ItemToSwap_2 != null)
        {
            m_ItemToSwap_2.SetSwappedItem(false);
        }

        m_ItemToSwap_1 = null;
        m_ItemToSwap_2 = null;
        m_SwapCounter = 0;

    }

    /// <summary>
    /// Each item animates along the direction from its partner's cell to its own cell. After a
    /// swap-back those cells are the original ones again.
    /// </summary>
    void PlayResetSwapAnimation()
    {
        if(m_ItemToSwap_1 != null && m_ItemToSwap_2 != null)
        {
            m_ItemToSwap_1.PlayResetSwapAnimation(Match3Manager.Instance.GameBoard.GetDirection(m_ItemToSwap_2.HostingCell, m_ItemToSwap_1.HostingCell));
            m_ItemToSwap_2.PlayResetSwapAnimation(Match3Manager.Instance.GameBoard.GetDirection(m_ItemToSwap_1.HostingCell, m_ItemToSwap_2.HostingCell));
        }
    }

    /// <summary>
    /// A run grows only into an existing, stable item that is not being destroyed and that the
    /// board says matches the type of the run's first item.
    /// </summary>
    bool IsNextStepAvailable(GameBoardCell cell, int type)
    {
        return cell != null &&
               cell.HasContent &&
               Board.IsItemCanMatchesByAppropriateType(cell.Content.Type, type) &&
               cell.Content.IsStable &&
               !cell.Content.IsDestroyingProcess;
    }
    #endregion


    #region ==== CHECKS & DESTROY ====

    public sealed override void OnChechAndDestroyMatchOnTheBoard()
    {
        if (IsMatchOnTheBoard() == true)
        {
            DestroyMatches();
        }
    }

    /// <summary>
    /// From each cell holding an item of type above -10, walks right and then down. Example with no
    /// args: the first step to column j+1 passes with counter 1, and the second step to j+2 sees
    /// counter 2 and returns true, so three in a row is enough. With args, it returns true only
    /// when a run of three includes one of the given items, whether as the start or as a later
    /// piece.
    /// </summary>
    public sealed override bool IsMatchOnTheBoard(params Item[] args)
    {
        for (int i = 0; i < GameBoard.MAX_ROW; i++)
        {
            for (int j = 0; j < GameBoard.MAX_COLUMN; j++)
            {
                GameBoardCell cell = Board.GetCell(j, i);

                if (cell != null &&
                    cell.HasContent &&
                    cell.Content.Type > -10)
                {
                    int counter = 1;
                    bool includeInArgs = MonoEx.Contains(args, cell.Content);

                    while (IsNextStepAvailable(Board.GetCell(j + counter, i), cell.Content.Type))
                    {
                        if (args.Length > 0)
                        {
                            if (!includeInArgs)
                            {
                                includeInArgs = MonoEx.Contains(args, Board.GetCell(j + counter, i).Content);
                            }

                            if (includeInArgs && counter > 1)
                            {
                                return true;
                            }
                        }
                        else if (counter > 1)
                        {
                            return true;
                        }

                        counter++;
                    }

                    counter = 1;

                    while (IsNextStepAvailable(Board.GetCell(j, i + counter), cell.Content.Type))
                    {
                        if (args.Length > 0)
                        {
                            if (!includeInArgs)
                            {
                                includeInArgs = MonoEx.Contains(args, Board.GetCell(j, i + counter).Content);
                            }

                            if (includeInArgs && counter > 1)
                            {
                                return true;
                            }
                        }
                        else if (counter > 1)
                        {
                            return true;
                        }

                        counter++;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Every eligible cell starts a run, so a run of four also yields its three-piece tail from the
    /// next cell. RemoveMatchLineDublicates later drops such contained lines. A start cell must be
    /// stable and not being destroyed, with a type of at least -10 and not -200.
    /// </summary>
    protected void DestroyMatches(bool needDestroyItems = true)
    {
        Board.ResetFindPossibleCombination();
        m_MatchLineList.Clear();

        for (int i = 0; i < GameBoard.MAX_ROW; i++)
        {
            for (int j = 0; j < GameBoard.MAX_COLUMN; j++)
            {
                GameBoardCell cell = Board.GetCell(j, i);

                if (cell != null &&
                    cell.HasContent &&
                    cell.Content.Type != -200 &&
                    cell.Content.Type >= -10 &&
                    cell.Content.IsStable &&
                    !cell.Content.IsDestroyingProcess)
                {
                    List<GameBoardPiece> gameBoardsPieceList = null;
                    int counter = 1;

                    // The list is created only on the first successful step, so a lone start cell
                    // yields no list. Example: A A A B gives the start plus two pieces, a count of
                    // 3, which is kept.
                    while (IsNextStepAvailable(Board.GetCell(j + counter, i), cell.Content.Type))
                    {
                        if (gameBoardsPieceList == null)
                        {
                            gameBoardsPieceList = new List<GameBoardPiece>();
                            gameBoardsPieceList.Add(cell.Content);
                        }

                        gameBoardsPieceList.Add(Board.GetCell(j + counter, i).Content);
                        counter++;
                    }

                    //ADD HORIZONTAL MATCH
                    if (gameBoardsPieceList != null && gameBoardsPieceList.Count > 2)
                    {
                        this.m_MatchLineList.Add(new List<GameBoardPiece>(gameBoardsPieceList));
                    }

                    // The list is reset to just the start cell before the vertical walk, so the
                    // two lines share that piece and FoundCombinationForCombo can merge them.
                    if (gameBoardsPieceList != null)
                    {
                        gameBoardsPieceList.Clear();
                        gameBoardsPieceList.Add(cell.Content);
                    }

                    counter = 1;

                    while (IsNextStepAvailable(Board.GetCell(j, i + counter), cell.Content.Type))
                    {
                        if (gameBoardsPieceList == null)
                        {
                            gameBoardsPieceList = new List<GameBoardPiece>();
                            gameBoardsPieceList.Add(cell.Content);
                        }

                        gameBoardsPieceList.Add(Board.GetCell(j, i + counter).Content);
                        counter++;
                    }

                    //ADD VERTICAL MATCH
                    if (gameBoardsPieceList != null && gameBoardsPieceList.Count > 2)
                    {
                        m_MatchLineList.Add(new List<GameBoardPiece>(gameBoardsPieceList));
                    }

                    if (gameBoardsPieceList != null)
                    {
                        gameBoardsPieceList.Clear();
                        gameBoardsPieceList = null;
                    }
                }
            }
        }

        // Nothing happens when no run of three was found.
        if (m_MatchLineList.Count > 0)
        {
            FoundCombinationForCombo(needDestroyItems);
        }
    }

    /// <summary>
    /// When a recorded owner is destroyed, its cell generates the recorded combo type. The entry is
    /// then removed, so each entry fires at most once.
    /// </summary>
    public sealed override void OnItemDestroyed(Item item)
    {
        if (m_ItemToComboTransformationList.Count > 0)
        {
            var itemOwner = m_ItemToComboTransformationList.Find(x => x.item == item);

            if (itemOwner != null)
            {
                item.HostingCell.GenerateItem(false, itemOwner.comboType);
                m_ItemToComboTransformationList.Remove(itemOwner);
            }
        }
    }

    /// <summary>
    /// True only when the item is a recorded owner, meaning its cell is due to receive a combo.
    /// </summary>
    public sealed override bool CanGenerateComboItemInThisCell(Item item)
    {
        if (m_ItemToComboTransformationList.Count > 0)
        {
            var itemOwner = m_ItemToComboTransformationList.Find(x => x.item == item);

            if (itemOwner != null)
            {
                return true;
            }

            return false;
        }

        return false;
    }
    #endregion

    #region ==== FOUND COMBINATION ====

    /// <summary>
    /// The line direction comes from its first two pieces: a larger column gap than row gap means
    /// horizontal. Every new piece after the combo's first adds one to h or v, so a single
    /// horizontal line of three gives h=2, v=0. A piece already in the combo is the crossing point.
    /// It is not counted again, but it gets a stop-movement time that TryCreateCombo uses to choose
    /// the owner. Example: a horizontal three plus a vertical three sharing one piece gives h=2,
    /// v=2.
    /// </summary>
    void AddItemsToCombo(ref ComboItem combo, List<GameBoardPiece> gameBoardList)
    {
        combo.LineCounter++;
        bool isHorizontalMatch = false;

        if (Mathf.Abs(gameBoardList[0].HostingCell.Column - gameBoardList[1].HostingCell.Column) > Mathf.Abs(gameBoardList[0].HostingCell.Row - gameBoardList[1].HostingCell.Row))
        {
            isHorizontalMatch = true;
        }

        combo.SetFirtLineType(isHorizontalMatch);

        for (int i = 0; i < gameBoardList.Count; i++)
        {
            if (!combo.items.Find(x => x == gameBoardList[i]))
            {
                combo.items.Add(gameBoardList[i]);

                if (combo.items.Count > 1)
                {
                    if (isHorizontalMatch)
                    {
                        combo.h++;
                    }
                    else
                    {
                        combo.v++;
                    }
                }
            }
            else
            {
                Item item = (Item)gameBoardList[i];
                item.SetGamePieceStopMovementTime();
            }
        }
    }

    /// <summary>
    /// Depends on the list being sorted longest first, so each line is compared with the longer or
    /// equal lines before it. Of two identical lines, the later one is dropped.
    /// </summary>
    void RemoveMatchLineDublicates()
    {
        if (m_MatchLineList.Count > 1)
        {
            for (int i = 1; i < m_MatchLineList.Count; i++)
            {
                // A line fully inside any line before it in sorted order is dropped, and i--
                // re-checks the line that moves into its place.
                if (m_MatchLineList.Take(i).Any(line => m_MatchLineList[i].All(line.Contains)))
                {
                    m_MatchLineList.RemoveAt(i);
                    i--;
                }
            }
        }
    }


    /// <summary>
    /// Создает комбо из найденых комбинаций
    /// </summary>
    void FoundCombinationForCombo(bool needDestroyItems)
    {
        // Lines are taken longest first, and each one seeds a combo. A later line joins when it
        // has the same type, shares a piece and runs perpendicular to the first line, and only
        // while the combo holds fewer than two lines. Joined lines are removed and i-- keeps the
        // index on the line that moves up. A line that joins nothing becomes a combo of its own.
        List<ComboItem> comboItems = new List<ComboItem>();
        m_MatchLineList.Sort(SortingList);
        RemoveMatchLineDublicates();

        while (m_MatchLineList.Count > 0)
        {
            var combo = new ComboItem();
            AddItemsToCombo(ref combo, m_MatchLineList[0]);
            m_MatchLineList.RemoveAt(0);

            for (int i = 0; i < m_MatchLineList.Count; i++)
            {
                if (combo.IsMatchesLineSameTypeAndNeighbour(m_MatchLineList[i]) &&
                    combo.LineCounter < 2 && //MORE THAN 2 DON'T USE
                    combo.CanMatchWithLine(m_MatchLineList[i]))
                {
                    AddItemsToCombo(ref combo, m_MatchLineList[i]);
                    m_MatchLineList.RemoveAt(i);
                    i--;
                }
            }

            comboItems.Add(combo);
        }


        TryCreateCombo(ref comboItems, needDestroyItems);
    }



    /// <summary>
    /// Negating CompareTo sorts by Count in descending order: lengths 3, 5, 4 become 5, 4, 3.
    /// </summary>
    int SortingList(List<GameBoardPiece> x, List<GameBoardPiece> y)
    {
        return -x.Count.CompareTo(y.Count);
    }

    /// <summary>
    /// For each combo with a non-zero type, the owner starts as the first piece. A piece replaces
    /// it when the piece has no child cover and a later stop-movement time, or when the current
    /// owner has a cover. Uncovered pieces get the owner's cell transform as their target, and the
    /// owner is recorded for OnItemDestroyed. Every combo is then destroyed and reported to the
    /// board, whether or not it yields a combo type.
    /// </summary>
    void TryCreateCombo(ref List<ComboItem> combos, bool needDestroyItems)
    {
        for (int i = 0; i < combos.Count; i++)
        {
            var combo = combos[i];
            var comboType = GenerateCombo(combo);

            if (comboType != 0)
            {
                var itemOwner = combo.items[0] as GameBoardPieceMovement;

                for (int j = 0; j < combo.items.Count; j++)
                {
                    var comboItem = combo.items[j] as GameBoardPieceMovement;

                    if (comboItem.HasChildCover ||
                        comboItem.GamePieceStopMovementTime.CompareTo(itemOwner.GamePieceStopMovementTime) <= 0)
                    {
                        if (!itemOwner.HasChildCover)
                        {
                            continue;
                        }
                    }

                    itemOwner = comboItem;
                }

                for (int j = 0; j < combo.items.Count; j++)
                {
                    var item = combo.items[j] as Item;

                    if (!item.HasChildCover)
                    {
                        item.SetTransformForGenerateComboItemWhenDeatroyItem(itemOwner.HostingCell.CellTransform);
                    }
                }

                var itemToComboTransformation = new ItemToComboTransformation();
                itemToComboTransformation.item = itemOwner as Item;
                itemToComboTransformation.comboType = comboType;
                m_ItemToComboTransformationList.Add(itemToComboTransformation);
            }

            combo.Destroy(needDestroyItems);


            Board.Matches();
        }

        combos.Clear();
    }



    /// <summary>
    /// The base version logs an error and returns ITEM_NONE. Overrides supply the item type for a
    /// ComboItem, and a result of 0 makes TryCreateCombo skip combo creation.
    /// </summary>
    protected virtual ItemType GenerateCombo(ComboItem combo)
    {
        Debug.LogError("=== SwapMechanics need override GenerateCombo === ");
        return ItemType.ITEM_NONE;
    }

    #endregion



    #region ==== INNER CLASSES ====
    /// <summary>
    /// Pairs an owner item with the combo type that its cell generates when that item is destroyed.
    /// </summary>
    public class ItemToComboTransformation
    {
        public Item item = null;
        public ItemType comboType;
    }

    protected enum MatchType
    {
        NONE,
        HORIZONTAL,//Row
        VERTICAL,//Column
    }

    protected enum ComboType
    {
        NONE,

        HORIZONTAL_3,
        VERTICAL_3,

        HORIZONTAL_4,
        VERTICAL_4,

        HORIZONTAL_5,
        VERTICAL_5,

        HORIZONTAL_6,
        VERTICAL_6,

        HORIZONTAL_7,
        VERTICAL_7,

        L_5,
        L_6,
        L_7
    }

    /// <summary>
    /// Groups one or two crossing match lines. items holds distinct pieces, while h and v count
    /// pieces added after the first along each direction.
    /// </summary>
    protected class ComboItem
    {
        public List<GameBoardPiece> items;
        public int v;//Length by vertical
        public int h;//Length by horizontal
        public int LineCounter;//How many matches lines we have now

        /// <summary>
        /// A single non-zero direction gives a straight line of count+1 pieces, for example v=3
        /// gives VERTICAL_4, and values of 6 or more all map to the 7 variant. When both directions
        /// are at least 2, the result is an L sized by h+v+1, for example h=2 and v=2 give L_5.
        /// Other mixes, such as h=1 with v=2, return NONE.
        /// </summary>
        public ComboType Type
        {
            get
            {
                if (h == 0 && v == 2)
                {
                    return ComboType.VERTICAL_3;
                }

                if (h == 2 && v == 0)
                {
                    return ComboType.HORIZONTAL_3;
                }

                if (h == 0 && v == 3)
                {
                    return ComboType.VERTICAL_4;
                }

                if (h == 3 && v == 0)
                {
                    return ComboType.HORIZONTAL_4;
                }

                if (h == 0 && v == 4)
                {
                    return ComboType.VERTICAL_5;
                }

                if (h == 4 && v == 0)
                {
                    return ComboType.HORIZONTAL_5;
                }

                if (h == 0 && v == 5)
                {
                    return ComboType.VERTICAL_6;
                }

                if (h == 5 && v == 0)
                {
                    return ComboType.HORIZONTAL_6;
                }

                if (h == 0 && v >= 6)
                {
                    return ComboType.VERTICAL_7;
                }

                if (h >= 6 && v == 0)
                {
                    return ComboType.HORIZONTAL_7;
                }

                if (h + v == 4 && h >= 2 && v >= 2)
                {
                    return ComboType.L_5;
                }

                if (h + v == 5 && h >= 2 && v >= 2)
                {
                    return ComboType.L_6;
                }

                if (h + v >= 6 && h >= 2 && v >= 2)
                {
                    return ComboType.L_7;
                }

                if (h >= 2 && v >= 2)
                {
                    Debug.LogError("==== Error generate ComboType = h = " + h + ", v = " + v);
                }

                return ComboType.NONE;
            }

            private set
            {

            }
        }

        public ComboItem()
        {
            this.items = new List<GameBoardPiece>();
            this.v = 0;
            this.h = 0;
            this.LineCounter = 0;
            this.m_FirstLineMatchType = MatchType.NONE;
        }

        /// <summary>
        /// With needDestroyItems, reports the items to the board and then destroys each piece. In
        /// both cases the list is emptied.
        /// </summary>
        public void Destroy(bool needDestroyItems)
        {
            if (needDestroyItems)
            {
                Match3Manager.Instance.GameBoard.IsMathesItemsCombination(items);

                for (int j = 0; j < items.Count; j++)
                {
                    items[j].DestroyGamePiece(items[j].HostingCell, WhoDestroyMeType.NONE, new Direction());
                }
            }

            items.Clear();
        }


        /// <summary>
        /// The direction of the first line added. Only the first call to SetFirtLineType sets it.
        /// </summary>
        MatchType m_FirstLineMatchType;

        public void SetFirtLineType(bool isHorizontalMatch)
        {
            if (m_FirstLineMatchType == MatchType.NONE)
            {
                if (isHorizontalMatch)
                {
                    m_FirstLineMatchType = MatchType.HORIZONTAL;
                }
                else
                {
                    m_FirstLineMatchType = MatchType.VERTICAL;
                }
            }
        }


        /// <summary>
        /// A line can join only when its direction differs from the first line's, so two parallel
        /// lines never merge.
        /// </summary>
        public bool CanMatchWithLine(List<GameBoardPiece> list)
        {
            MatchType secondMatchType = MatchType.VERTICAL;


            if (Mathf.Abs(list[0].HostingCell.Column - list[1].HostingCell.Column) > Mathf.Abs(list[0].HostingCell.Row - list[1].HostingCell.Row))
            {
                secondMatchType = MatchType.HORIZONTAL;
            }

            if (m_FirstLineMatchType != secondMatchType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires the same type as the combo's first piece and at least one piece shared with the
        /// combo.
        /// </summary>
        public bool IsMatchesLineSameTypeAndNeighbour(List<GameBoardPiece> list)
        {
            if (this.items[0].Type != list[0].Type)
            {
                return false;
            }

            for (int i = 0; i < list.Count; i++)
            {
                if (items.Contains(list[i]))
                {
                    return true;
                }
            }

            return false;
        }
    }
    #endregion
}
