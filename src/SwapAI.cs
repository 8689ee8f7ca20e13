/*
 * Finds the moves available on the match-3 board and reshuffles the board when none are left.
 * CheckPossiblesCombines scans every cell for a swappable booster, or for two same-type pieces
 * (adjacent or one apart) that a single swap would complete into a line. In plain mode it returns
 * at the first hit; in find mode MatchPattern hands each qualifying swap to FindBestCombination,
 * which records it in the shared m_SwapAIBestCombinationList that GetBestCombination clears, fills
 * and picks from. Reshuffle redistributes the simple items, retrying until the board has no ready
 * match and at least one move, and sets the Lose state once the shared retry counter passes its
 * limit.
 */
using System;
using System.Collections.Generic;

public class SwapAI
{
    /// <summary>
    /// Lazily created by Instance; Destroy clears it, so the next Instance access builds a fresh
    /// object with an empty list and a zero counter.
    /// </summary>
    private static SwapAI m_Instance;
    /// <summary>
    /// Filled only by find-mode scans and cleared at the start of each GetBestCombination, so its
    /// entries describe the board as it was at the last such call.
    /// </summary>
    private List<SwapAIBestCombination> m_SwapAIBestCombinationList;

    /// <summary>
    /// Counts failed reshuffle attempts; it is reset by the public Reshuffle and increased by the
    /// private one before each retry.
    /// </summary>
    private int m_ShuffleCount = 0;
    /// <summary>
    /// Retries stop once the counter exceeds this value, so up to 252 placement passes can run
    /// before the game is declared lost.
    /// </summary>
    private readonly int MAX_SHUFFLE_COUNT = 250;


    public SwapAI()
    {
        m_SwapAIBestCombinationList = new List<SwapAIBestCombination>();
    }

    public static SwapAI Instance => m_Instance ?? (m_Instance = new SwapAI());

    public void Destroy()
    {
        m_Instance = null;
    }

    /// <summary>
    /// True when both cells hold pieces whose types are real items (not unknown and above the
    /// indicator range) and that the board says can match each other; any null or empty cell gives
    /// false.
    /// </summary>
    private bool CheckCellForMustHaveItem(GameBoardCell currentCell, GameBoardCell mustHaveCell)
    {
        if (currentCell != null && mustHaveCell != null
            && currentCell.HasContent && mustHaveCell.HasContent
            && currentCell.Content.Type != (int)ItemType.ITEM_UNKNOW
            && currentCell.Content.Type > (int)ItemType.ITEM_INDICATOR_TYPES_MAX
            && mustHaveCell.Content.Type != (int)ItemType.ITEM_UNKNOW
            && mustHaveCell.Content.Type > (int)ItemType.ITEM_INDICATOR_TYPES_MAX
            && Match3Manager.Instance.GameBoard.IsItemCanMatchesByAppropriateType(currentCell.Content.Type,
                mustHaveCell.Content.Type))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Decides whether a line scan may continue into cell: it must hold a stable Item of a type
    /// matching the moving piece, must not be in the middle of being destroyed, and must not be the
    /// moving piece itself, so the piece's own cell never counts towards its match.
    /// </summary>
    bool IsNextStepAvailable(GameBoardCell cell, GameBoardPiece currentContent)
    {
        return cell != null
               && cell.HasContent
               && Match3Manager.Instance.GameBoard.IsItemCanMatchesByAppropriateType(cell.Content.Type,
                   currentContent.Type)
               && cell.Content != currentContent
               && cell.Content.IsStable
               && !cell.Content.IsDestroyingProcess
               && cell.Content is Item;
    }

    /// <summary>
    /// neightbourCell is the cell the piece will land in and hintSwapCell is the cell the piece
    /// comes from. Pieces matching the moving piece are counted outward from the landing cell along
    /// the column and then along the row; a line counts only with at least 2 such pieces, since
    /// with the mover that makes 3. Both lines go into one record, so a move that finishes 2
    /// vertical and 2 horizontal pieces scores 5.
    /// </summary>
    private void FindBestCombination(GameBoardCell neightbourCell, GameBoardCell hintSwapCell, Direction direction)
    {
        GameBoard gameBoardManager = Match3Manager.Instance.GameBoard;
        SwapAIBestCombination bestCombination = null;
        var swapCellContent = hintSwapCell.Content;
        var neightbourCellColumn = neightbourCell.Column;
        var neightbourCellRow = neightbourCell.Row;

        // Creates the record on first use, so a move whose lines are both too short adds nothing
        // to the list.
        void AddCellsToBestCombination(List<GameBoardCell> cellList)
        {
            if (bestCombination == null)
            {
                bestCombination = new SwapAIBestCombination(hintSwapCell, direction);
            }

            foreach (var gameBoardCell in cellList)
            {
                bestCombination.AddCell(gameBoardCell);
            }
        }

        // Reused for both axes; each scan walks outward until IsNextStepAvailable fails, which
        // also stops at the board edge or an empty or unstable cell.
        List<GameBoardCell> concreteDirectionCellList = new List<GameBoardCell>();

        // up down

        //up
        var step = 1;
        while (IsNextStepAvailable(gameBoardManager.GetCell(neightbourCellColumn, neightbourCellRow + step), swapCellContent))
        {
            concreteDirectionCellList.Add(gameBoardManager.GetCell(neightbourCellColumn, neightbourCellRow + step));
            step++;
        }

        // down
        step = 1;
        while (IsNextStepAvailable(gameBoardManager.GetCell(neightbourCellColumn, neightbourCellRow - step), swapCellContent))
        {
            concreteDirectionCellList.Add(gameBoardManager.GetCell(neightbourCellColumn, neightbourCellRow - step));
            step++;
        }

        if (concreteDirectionCellList.Count >= 2)
        {
            AddCellsToBestCombination(concreteDirectionCellList);
        }

        // Cleared so the vertical pieces are not counted a second time against the horizontal
        // threshold.
        concreteDirectionCellList.Clear();


        // right left

        //right
        step = 1;
        while (IsNextStepAvailable(gameBoardManager.GetCell(neightbourCellColumn + step, neightbourCellRow), swapCellContent))
        {
            concreteDirectionCellList.Add(gameBoardManager.GetCell(neightbourCellColumn + step, neightbourCellRow));
            step++;
        }

        //left
        step = 1;
        while (IsNextStepAvailable(gameBoardManager.GetCell(neightbourCellColumn - step, neightbourCellRow), swapCellContent))
        {
            concreteDirectionCellList.Add(gameBoardManager.GetCell(neightbourCellColumn - step, neightbourCellRow));
            step++;
        }

        if (concreteDirectionCellList.Count >= 2)
        {
            AddCellsToBestCombination(concreteDirectionCellList);
        }

        // At most one record is added per call, even when both axes qualify.
        if (bestCombination != null)
        {
            m_SwapAIBestCombinationList.Add(bestCombination);
        }
    }

    /// <summary>
    /// Records a booster as a move of its own with Direction.None and no extra cells, so its
    /// GetCountItemInMatch is 1.
    /// </summary>
    void AddBoosterToSwapAIBestCombination(bool needFindBestCombination, GameBoardCell hintCell)
    {
        if (needFindBestCombination)
        {
            var bestCombination = new SwapAIBestCombination(hintCell, Direction.None);
            m_SwapAIBestCombinationList.Add(bestCombination);
        }
    }


    /// <summary>
    /// Each candidate holds a neighbour of swapCell and the direction it would move to reach
    /// swapCell. A candidate qualifies when it holds a swappable piece that matches currentCell's
    /// type and no wall blocks its way. In plain mode the first qualifying candidate gives true; in
    /// find mode every qualifying candidate is recorded and the method always returns false, so the
    /// caller keeps scanning.
    /// </summary>
    private bool MatchPattern(GameBoardCell currentCell, GameBoardCell mustHaveCell, GameBoardCell swapCell,
        bool needFindBestCombination, params SwapAICellWithDirection[] swapAICellWithDirection)
    {
        for (var i = 0; i < swapAICellWithDirection.Length; i++)
        {
            if (swapAICellWithDirection[i].cell != null && swapAICellWithDirection[i].cell.IsHasContentAndContenIsItemAndCanBeSwapped()
                                                        && Match3Manager.Instance.GameBoard.IsItemCanMatchesByAppropriateType(
                                                            swapAICellWithDirection[i].cell.Content.Type, currentCell.Content.Type) && !swapAICellWithDirection[i].cell.IsWallOnTheWay(swapAICellWithDirection[i].direction))
            {
                if (needFindBestCombination)
                {
                    FindBestCombination(swapCell, swapAICellWithDirection[i].cell, swapAICellWithDirection[i].direction);
                }
                else
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// In find mode no branch returns early: boosters are recorded instead of returned and
    /// MatchPattern gives false, so every cell is visited, the result is false and the moves found
    /// are left in m_SwapAIBestCombinationList.
    /// </summary>
    public bool CheckPossiblesCombines(bool needFindBestCombination = false)
    {
        GameBoard gameBoardManager = Match3Manager.Instance.GameBoard;
        for (var row = 0; row < GameBoard.MAX_ROW; row++)
        {
            for (var col = 0; col < GameBoard.MAX_COLUMN; col++)
            {
                var mustHaveCell1 = gameBoardManager.GetCell(col, row);
                // A combo item counts as a ready move if it is not charged, or if it is charged
                // and can be swapped with a neighbour.
                if (mustHaveCell1 != null
                    && (mustHaveCell1.ContentIsComboItem() && !mustHaveCell1.IsHasContentAndContentIsChargedItem()
                        || mustHaveCell1.ContentIsComboItem() && mustHaveCell1.IsHasContentAndContentIsChargedItem() && mustHaveCell1.IsGameBoardPieceChargedItemCanBeSwappedWithNeightbourCells()))
                {
                    if (needFindBestCombination)
                    {
                        AddBoosterToSwapAIBestCombination(needFindBestCombination, mustHaveCell1);
                    }
                    else
                    {
                        return true;
                    }
                }

                //[cell-cell-[cell]-cell]
                GameBoardCell mustHaveCell2 = gameBoardManager.GetCell(col + 1, row);
                // Pair at col and col+1; a third piece can complete it at col-1 (from col-2, or
                // from above or below col-1) or at col+2 (from col+3, or from above or below
                // col+2).
                if (CheckCellForMustHaveItem(mustHaveCell1, mustHaveCell2))
                {
                    var swapCell = gameBoardManager.GetCell(col - 1, row);
                    if (swapCell != null && swapCell.IsHasContentAndContenIsItemAndCanBeSwapped()
                        && MatchPattern(mustHaveCell1, mustHaveCell2, swapCell, needFindBestCombination,
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col - 2, row), Direction.Right),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col - 1, row - 1), Direction.Down),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col - 1, row + 1), Direction.Up)
                        ))
                    {
                        return true;
                    }

                    //[cell-cell-cell-[cell]]
                    swapCell = gameBoardManager.GetCell(col + 2, row);
                    if (swapCell != null && swapCell.IsHasContentAndContenIsItemAndCanBeSwapped()
                        && MatchPattern(mustHaveCell1, mustHaveCell2, swapCell, needFindBestCombination,
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col + 3, row), Direction.Left),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col + 2, row - 1), Direction.Down),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col + 2, row + 1), Direction.Up)
                        ))
                    {
                        return true;
                    }
                }

                //[cell-cell-[]-cell]
                mustHaveCell1 = gameBoardManager.GetCell(col, row);
                mustHaveCell2 = gameBoardManager.GetCell(col + 2, row);
                // Gap at col+1 between col and col+2; only a piece from above or below the gap can
                // fill it, because a piece from the side would come from one of the pair's own
                // cells.
                if (CheckCellForMustHaveItem(mustHaveCell1, mustHaveCell2))
                {
                    var swapCell = gameBoardManager.GetCell(col + 1, row);
                    if (swapCell != null && swapCell.IsHasContentAndContenIsItemAndCanBeSwapped()
                        && MatchPattern(mustHaveCell1, mustHaveCell2, swapCell, needFindBestCombination,
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col + 1, row - 1), Direction.Down),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col + 1, row + 1), Direction.Up)
                        ))
                    {
                        return true;
                    }
                }

                mustHaveCell1 = gameBoardManager.GetCell(col, row);
                mustHaveCell2 = gameBoardManager.GetCell(col, row + 1);
                // Vertical pair at row and row+1, mirroring the horizontal case: the swap cell is
                // row-1 or row+2, fed from the far end of the column or from the side.
                if (CheckCellForMustHaveItem(mustHaveCell1, mustHaveCell2))
                {
                    var swapCell = gameBoardManager.GetCell(col, row - 1);
                    if (swapCell != null && swapCell.IsHasContentAndContenIsItemAndCanBeSwapped()
                        && MatchPattern(mustHaveCell1, mustHaveCell2, swapCell, needFindBestCombination,
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col, row - 2), Direction.Down),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col - 1, row - 1), Direction.Right),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col + 1, row - 1), Direction.Left)
                        ))
                    {
                        return true;
                    }

                    swapCell = gameBoardManager.GetCell(col, row + 2);
                    if (swapCell != null && swapCell.IsHasContentAndContenIsItemAndCanBeSwapped()
                        && MatchPattern(mustHaveCell1, mustHaveCell2, swapCell, needFindBestCombination,
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col, row + 3), Direction.Up),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col - 1, row + 2), Direction.Right),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col + 1, row + 2), Direction.Left)
                        ))
                    {
                        return true;
                    }
                }

                mustHaveCell1 = gameBoardManager.GetCell(col, row);
                mustHaveCell2 = gameBoardManager.GetCell(col, row + 2);
                // Vertical gap at row+1 between row and row+2, fed only from the left or right.
                if (CheckCellForMustHaveItem(mustHaveCell1, mustHaveCell2))
                {
                    var swapCell = gameBoardManager.GetCell(col, row + 1);
                    if (swapCell != null && swapCell.IsHasContentAndContenIsItemAndCanBeSwapped()
                        && MatchPattern(mustHaveCell1, mustHaveCell2, swapCell, needFindBestCombination,
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col - 1, row + 1), Direction.Right),
                            new SwapAICellWithDirection(gameBoardManager.GetCell(col + 1, row + 1), Direction.Left)
                        ))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }


    /// <summary>
    /// Runs a full find-mode scan and picks a move. The same move can be recorded more than once,
    /// for example a piece dropping into the gap of X X _ X completes both the pair at col,col+1
    /// and the gap pair col+1,col+3, which makes it more likely to be drawn in the random fallback.
    /// Returns null when the scan records nothing.
    /// </summary>
    public SwapAIBestCombination GetBestCombination()
    {
        m_SwapAIBestCombinationList.Clear();
        CheckPossiblesCombines(true);

        SwapAIBestCombination swapAIBestCombination = null;

        var maxCountMatch = 0;
        for (int i = 0; i < m_SwapAIBestCombinationList.Count; i++)
        {
            // Only moves of 4 or more pieces compete here, so boosters (count 1) and plain
            // 3-matches never win this pass; with >= a later entry wins a tie.
            if (m_SwapAIBestCombinationList[i].GetCountItemInMatch() > 3 &&
                m_SwapAIBestCombinationList[i].GetCountItemInMatch() >= maxCountMatch)
            {
                maxCountMatch = m_SwapAIBestCombinationList[i].GetCountItemInMatch();
                swapAIBestCombination = m_SwapAIBestCombinationList[i];
            }
        }


        // With no move of 4 or more, any recorded entry, boosters included, is drawn uniformly at
        // random.
        if (swapAIBestCombination == null && m_SwapAIBestCombinationList.Count > 0)
        {
            int randomCombinationIndex = UnityEngine.Random.Range(0, m_SwapAIBestCombinationList.Count);
            swapAIBestCombination = m_SwapAIBestCombinationList[randomCombinationIndex];
        }

        return swapAIBestCombination;
    }

    /// <summary>
    /// Entry point for reshuffling. Only simple, swappable items without a mark take part; every
    /// other piece stays where it is and the chosen items are shuffled among the chosen cells only.
    /// </summary>
    public void Reshuffle(bool isCallFromFirstGenerateGameBoard = false)
    {
        m_ShuffleCount = 0;
        GameBoard gameBoardManager = Match3Manager.Instance.GameBoard;

        var cellsForReshuffleList = new List<GameBoardCell>();
        for (var row = 0; row < GameBoard.MAX_ROW; ++row)
        {
            for (var col = 0; col < GameBoard.MAX_COLUMN; ++col)
            {
                if (gameBoardManager.GetCell(col, row) != null &&
                    gameBoardManager.GetCell(col, row).IsHasContentAndContenIsItemAndCanBeSwapped() &&
                    gameBoardManager.GetCell(col, row).IsHasContentAndContentIsSimpleItem() &&
                    !gameBoardManager.GetCell(col, row).IsHasContentAndContentHasMark())
                {
                    cellsForReshuffleList.Add(gameBoardManager.GetCell(col, row));
                }
            }
        }

        var itemForReshuffleList = new List<Item>();
        for (int i = 0; i < cellsForReshuffleList.Count; i++)
        {
            itemForReshuffleList.Add((Item)cellsForReshuffleList[i].Content);
        }

        Reshuffle(cellsForReshuffleList, itemForReshuffleList);

        // The retry counter is over the limit, so the last attempt failed: the reshuffle window is
        // closed, the game is set to Lose and the items are not moved.
        if (m_ShuffleCount > MAX_SHUFFLE_COUNT)
        {
           UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Reshuffle).GetViewWindow().Close();
            Match3Manager.Instance.SetGameState(State.Lose);
            return;
        }

        // Items were already assigned to their new cells by the private Reshuffle; this step moves
        // each of them to that cell.
        for (int i = 0; i < itemForReshuffleList.Count; i++)
        {
            itemForReshuffleList[i].MoveItemByReshuffle(isCallFromFirstGenerateGameBoard);
        }

        // The window is closed here only for a call that does not come from the first board
        // generation.
        if (!isCallFromFirstGenerateGameBoard)
        {
            UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInMatch3.WindowMatch3Reshuffle).GetViewWindow().Close();
        }
    }


    /// <summary>
    /// Empties every chosen cell, then fills the cells in random order, for each one trying the
    /// unused items in random order. An item that creates a match on the board is taken back out
    /// and the next item is tried; the first item that creates no match stays and leaves the pool.
    /// If no item fits, the cell stays empty and the items not placed remain in the pool.
    /// </summary>
    void Reshuffle(List<GameBoardCell> cellsForReshuffleList, List<Item> itemForReshuffleList)
    {
        GameBoardMechanics mechanics = Match3Manager.Instance.GameBoard.Mechanics;
        for (var i = 0; i < cellsForReshuffleList.Count; i++)
        {
            cellsForReshuffleList[i].SetContent(null);
        }

        // Copies are shuffled so the caller's lists keep their order and can be passed unchanged
        // to each retry.
        var mesb = new List<GameBoardCell>(cellsForReshuffleList);
        var items = new List<Item>(itemForReshuffleList);
        mesb.Shuffle();
        items.Shuffle();

        for (var i = 0; i < mesb.Count; i++)
        {
            var gamePiece = mesb[i];
            for (var j = 0; j < items.Count; j++)
            {
                items[j].SetHostingCell(gamePiece, true);
                if (mechanics.IsMatchOnTheBoard())
                {
                    gamePiece.SetContent(null);
                }
                else
                {
                    items.RemoveAt(j);
                    break;
                }
            }
        }
        // The retry limit has been passed, so the board is left as this last attempt placed it and
        // the public Reshuffle declares the loss.
        if (m_ShuffleCount > MAX_SHUFFLE_COUNT)
        {
            return;
        }
        // An attempt fails if it left a match, left any item unplaced, or left no possible move;
        // each failure increments the counter and starts a new attempt, which empties the cells
        // again first.
        if (mechanics.IsMatchOnTheBoard() || items.Count > 0 || !CheckPossiblesCombines())
        {
            m_ShuffleCount++;
            Reshuffle(cellsForReshuffleList, itemForReshuffleList);
        }
    }


    /// <summary>
    /// A board cell paired with the direction its piece would move in a swap.
    /// </summary>
    [Serializable]
    public class SwapAICellWithDirection
    {
        public Direction direction;
        public GameBoardCell cell;

        public SwapAICellWithDirection(GameBoardCell cell, Direction direction)
        {
            this.cell = cell;
            this.direction = direction;
        }
    }

    /// <summary>
    /// One recorded move: the inherited cell is the piece that moves and direction is where it
    /// goes, while the list holds the pieces it would line up with.
    /// </summary>
    [Serializable]
    public class SwapAIBestCombination : SwapAICellWithDirection
    {
        List<GameBoardCell> m_GameBoardCellCombinationList;

        public SwapAIBestCombination(GameBoardCell cell, Direction direction) : base(cell, direction)
        {
            m_GameBoardCellCombinationList = new List<GameBoardCell>();
        }

        public void AddCell(GameBoardCell cell)
        {
            m_GameBoardCellCombinationList.Add(cell);
        }

        /// <summary>
        /// Adds 1 for the moving piece itself, so a move that finishes 2 pieces in a line gives 3
        /// and a booster entry with no cells gives 1.
        /// </summary>
        public int GetCountItemInMatch()
        {
            return m_GameBoardCellCombinationList.Count + 1;
        }

        public List<GameBoardCell> GetCellCombinationList()
        {
            return m_GameBoardCellCombinationList;
        }
    }
}
