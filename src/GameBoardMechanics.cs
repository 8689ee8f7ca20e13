/*
 * Base for the board's rule sets: its input and board-event hooks do nothing unless a subclass
 * overrides them. FillGameBoard lays out the starting board, first ingredients row by row from the
 * top, then an item in every other empty cell that may fill on start, then a reshuffle if no swap
 * can make a match.
 */
using System.Collections.Generic;

public abstract class GameBoardMechanics
{
    public GameBoardMechanics()
    {
        // The board is read once, so a mechanic must be created after the manager holds the board
        // it will act on.
        Board = Match3Manager.Instance.GameBoard;
    }


    public GameBoard Board { get; private set; }

    public virtual void OnItemDown(Item item)
    {
    }

    public virtual void OnItemUp(Item item)
    {
    }

    public virtual void OnItemEnter(Item item)
    {
    }

    public virtual void OnItemDoubleClick(Item item)
    {
    }

    public virtual void OnGamePieceStopSwap(Item item)
    {
    }

    public virtual void OnItemDestroyed(Item item)
    {
    }

    public virtual void OnItemFallen(Item item)
    {
    }

    public virtual void OnGamePieceDown(GameBoardPiece gameBoardPiece)
    {
    }

    public virtual void OnGamePieceUp(GameBoardPiece gameBoardPiece)
    {
    }

    public virtual void OnChechAndDestroyMatchOnTheBoard()
    {
    }

    public virtual bool OnTryShowHintItemCantMoveToDirection(GameBoardPiece GameBoardPiece)
    {
        return false;
    }

    public virtual void FillGameBoard()
    {
        // Ingredients go in first, so the cells they take have content and CanFillCell skips them
        // in the loop below.
        TryFillCellByIngredient();

        for (var y = 0; y < GameBoard.MAX_ROW; ++y)
        {
            for (var x = 0; x < GameBoard.MAX_COLUMN; ++x)
            {
                if (CanFillCell(x, y))
                {
                    FillCell(Board.GetCell(x, y));
                }
            }
        }

        // With no possible match after filling, the board is reshuffled so the player has a move.
        bool canConnectMatches = Board.SwapAI.CheckPossiblesCombines();

        if (!canConnectMatches)
        {
            Board.SwapAI.Reshuffle(true);
        }
    }

    public virtual void FillCell(GameBoardCell cell)
    {
        cell.GenerateItem(true, ItemType.ITEM_NONE, null, false, false);
    }

    /// <summary>
    /// A cell qualifies only if it exists, is empty, is marked to fill on start and is not locked
    /// by the item path walker.
    /// </summary>
    bool CanFillCell(int col, int row)
    {
        if (Board.GetCell(col, row) != null && !Board.GetCell(col, row).HasContent &&
            Board.GetCell(col, row).CanFillOnStart &&
            !Board.GetCell(col, row).IsLockedCellByItemPathWalker)
        {
            return true;
        }

        return false;
    }

    void TryFillCellByIngredient()
    {
        int y = 0; // get top row

        // Each pass fills one row, starting at row 0, and moves down while the board still allows
        // ingredients.
        while (Board.CanGenerateIngredient())
        {
            var cellList = new List<GameBoardCell>();

            for (var x = 0; x < GameBoard.MAX_COLUMN; ++x)
            {
                if (CanFillCell(x, y))
                {
                    cellList.Add(Board.GetCell(x, y));
                }
            }

            // Shuffling places a row's ingredients in random cells rather than from the left.
            cellList.Shuffle();

            for (int i = 0; i < cellList.Count; i++)
            {
                if (Board.CanGenerateIngredient())
                {
                    ItemType ingredientItemType = cellList[i].GetIngredientTypeToSpawn();
                    cellList[i].GenerateItem(true, ingredientItemType, null, false, false);
                }
                else
                {
                    break;
                }
            }

            y++;
        }
    }

    public virtual bool CanGenerateComboItemInThisCell(Item item)
    {
        return false;
    }

    public virtual bool IsMatchOnTheBoard(params Item[] args)
    {
        return false;
    }
}
