/*
 * Builds the walker route as a chain of path segments, one per board cell, linked both ways
 * through PreviousPointPath and NextPointPath, and picks a PathType for each segment from where
 * its chain neighbours lie. Init appends the segment after the board's current finish segment. It
 * draws itself as an end half, makes the old finish Connect to it so that segment is redrawn, and
 * then becomes the new finish, and also the start when the chain is empty. Connect chooses a start
 * half, a straight or corner piece, or an entry or exit walker portal when consecutive cells are
 * not adjacent. RenderPath receives the chosen type for a subclass to draw.
 */
using UnityEngine;

public class GameBoardPath : MonoBehaviour
{
    public GameBoardCell CurrentCell { get; private set; }
    public GameBoardCell PreviousCell { get; private set; }
    public GameBoardCell NextCell { get; private set; }

    public PathType Type { get; private set; }

    protected SpriteRenderer m_SpriteRenderer;
    private Transform m_Transform;

    public GameBoardPath CurrentPointPath { get; private set; }
    public GameBoardPath PreviousPointPath { get; private set; }
    public GameBoardPath NextPointPath { get; private set; }

    public bool IsReservedByWalkerItemPath { get; private set; }
    public bool IsPassedPath { get; private set; }

    public void Init(GameBoardCell cell)
    {
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        m_Transform = GetComponent<Transform>();

        m_Transform.SetParent(cell.CellTransform);
        m_Transform.localPosition = Vector3.zero;

        CurrentPointPath = this;
        IsReservedByWalkerItemPath = false;
        IsPassedPath = false;

        CurrentCell = cell;

        // The finish segment is the last one appended, so its cell becomes this segment's
        // predecessor; with no finish, PreviousCell stays null and this is the first segment.
        if (Match3Manager.Instance.GameBoard.FinishPointItemWalkerPath != null)
        {
            PreviousCell = Match3Manager.Instance.GameBoard.FinishPointItemWalkerPath.CurrentCell;
            PreviousPointPath = Match3Manager.Instance.GameBoard.FinishPointItemWalkerPath.CurrentPointPath;
        }

        if (PreviousCell != null)
        {
            // Only the half toward the predecessor is drawn, because there is no successor yet;
            // DrawEndPath renders nothing when the predecessor is not adjacent.
            DrawEndPath();

            // This must run before SetFinishPointItemWalkerPath replaces the finish, because it is
            // the old finish whose NextCell and drawing are updated here.
            Match3Manager.Instance.GameBoard.FinishPointItemWalkerPath.Connect(CurrentPointPath);

            Match3Manager.Instance.GameBoard.FinishPointItemWalkerPath.NextPointPath = CurrentPointPath;
        }

        if (Match3Manager.Instance.GameBoard.StartPointItemWalkerPath == null)
        {
            Match3Manager.Instance.GameBoard.SetStartPointItemWalkerPath(this);
        }

        Match3Manager.Instance.GameBoard.SetFinishPointItemWalkerPath(this);
    }

    public void SetReservedItemWalkerPath(bool value)
    {
        IsReservedByWalkerItemPath = value;
    }

    public void ItPassedStage()
    {
        // Lowering the sorting order by one puts the walked segment behind renderers of the next
        // order in its sorting layer, and the portal reservation is released.
        IsPassedPath = true;
        m_SpriteRenderer.sortingOrder = m_SpriteRenderer.sortingOrder - 1;
        SetReservedItemWalkerPath(false);
    }

    public void Connect(GameBoardPath path)
    {
        if (path == null)
        {
            NextCell = null;
        }
        else
        {
            NextCell = path.CurrentCell;
        }

        m_SpriteRenderer.sprite = null;

        if (PreviousCell == null)
        {
            DrawStartPath();
        }
        else if (CheckIsPortalCell() == false)
        {
            DrawConnectPath();
        }
        else if ((Mathf.Abs(CurrentCell.Column - PreviousCell.Column) + Mathf.Abs(CurrentCell.Row - PreviousCell.Row) == 1))
        {
            CurrentCell.Clear();
            CurrentCell.CreateWalkerPortal(true);
            DrawEndPath();
            IsReservedByWalkerItemPath = true;
        }
        else
        {
            // Otherwise the jump arrives here: the cell becomes an exit portal drawn toward its
            // successor. The predecessor cell must already hold a Portal, such as the one the
            // entry branch creates, and that portal is then linked both ways to this cell.
            CurrentCell.Clear();
            CurrentCell.CreateWalkerPortal(false);
            DrawStartPath();
            IsReservedByWalkerItemPath = true;

            PreviousCell.Portal.SetOutCellForPortal(CurrentCell);
        }
    }

    /// <summary>
    /// Returns false only when both the predecessor and the successor are neighbours of this cell;
    /// a jump on either side makes it a portal cell.
    /// </summary>
    public bool CheckIsPortalCell()
    {
        if (Match3Manager.Instance.GameBoard.IsNeighbourCell(CurrentCell, PreviousCell) && Match3Manager.Instance.GameBoard.IsNeighbourCell(CurrentCell, NextCell))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Draws the half toward NextCell: a lower next column gives HALF_LEFT (column 5 to 4) and a
    /// higher next row gives HALF_BOTTOM (row 2 to 3). With no adjacent successor an error is
    /// logged and the earlier Type is rendered again.
    /// </summary>
    private void DrawStartPath()
    {
        if (Mathf.Abs(CurrentCell.Column - NextCell.Column) == 1)
        {
            if (CurrentCell.Column - NextCell.Column > 0)
            {
                Type = PathType.PATH_HORIZONTAL_HALF_LEFT;
            }
            else
            {
                Type = PathType.PATH_HORIZONTAL_HALF_RIGHT;
            }
        }
        else if (Mathf.Abs(CurrentCell.Row - NextCell.Row) == 1)
        {
            if (CurrentCell.Row - NextCell.Row < 0)
            {
                Type = PathType.PATH_VERTICAL_HALF_BOTTOM;
            }
            else
            {
                Type = PathType.PATH_VERTICAL_HALF_TOP;
            }
        }
        else
        {
            Debug.LogError("==== GameBoardPath start path cant connect with next cell, you try create portal from start ===");
        }

        RenderPath(Type);
    }

    /// <summary>
    /// Mirrors DrawStartPath toward PreviousCell: a previous cell at column 6, seen from column 5,
    /// gives HALF_RIGHT.
    /// </summary>
    private void DrawEndPath()
    {
        if (Match3Manager.Instance.GameBoard.IsNeighbourCell(CurrentCell, PreviousCell))
        {
            if (Mathf.Abs(CurrentCell.Column - PreviousCell.Column) == 1)
            {
                if (CurrentCell.Column - PreviousCell.Column < 0)
                {
                    Type = PathType.PATH_HORIZONTAL_HALF_RIGHT;
                }
                else
                {
                    Type = PathType.PATH_HORIZONTAL_HALF_LEFT;
                }
            }
            else if (Mathf.Abs(CurrentCell.Row - PreviousCell.Row) == 1)
            {
                if (CurrentCell.Row - PreviousCell.Row < 0)
                {
                    Type = PathType.PATH_VERTICAL_HALF_BOTTOM;
                }
                else
                {
                    Type = PathType.PATH_VERTICAL_HALF_TOP;
                }
            }
            else
            {
                Debug.LogError("==== GameBoardPath end path cant connect with previous cell, you try create portal from end === Cell: " + CurrentCell.Column + ", " + CurrentCell.Row);
            }

            RenderPath(Type);
        }
    }

    /// <summary>
    /// Previous and next cells two columns or two rows apart sit on opposite sides, which gives a
    /// straight piece. Otherwise the corner comes from the two sides that hold them; e.g. one above
    /// and one to the right gives PATH_CORNER_BOTTOM_LEFT. If nothing matches, the earlier Type is
    /// rendered.
    /// </summary>
    private void DrawConnectPath()
    {
        if (Mathf.Abs(NextCell.Column - PreviousCell.Column) == 2)
        {
            Type = PathType.PATH_HORIZONTAL;
        }
        else if (Mathf.Abs(NextCell.Row - PreviousCell.Row) == 2)
        {
            Type = PathType.PATH_VERTICAL;
        }
        else if (IsTopPathExist() && IsRightPathExist())
        {
            Type = PathType.PATH_CORNER_BOTTOM_LEFT;
        }
        else if (IsTopPathExist() && IsLeftPathExist())
        {
            Type = PathType.PATH_CORNER_BOTTOM_RIGHT;
        }
        else if (IsBottomPathExist() && IsRightPathExist())
        {
            Type = PathType.PATH_CORNER_TOP_LEFT;
        }
        else if (IsBottomPathExist() && IsLeftPathExist())
        {
            Type = PathType.PATH_CORNER_TOP_RIGHT;
        }

        RenderPath(Type);
    }

    private bool IsTopPathExist()
    {
        if (Match3Manager.Instance.GameBoard.GetNeighbourTopCell(CurrentCell) == PreviousCell || Match3Manager.Instance.GameBoard.GetNeighbourTopCell(CurrentCell) == NextCell)
        {
            return true;
        }
        return false;
    }

    private bool IsBottomPathExist()
    {
        if (Match3Manager.Instance.GameBoard.GetNeighbourBottomCell(CurrentCell) == PreviousCell || Match3Manager.Instance.GameBoard.GetNeighbourBottomCell(CurrentCell) == NextCell)
        {
            return true;
        }
        return false;
    }

    private bool IsRightPathExist()
    {
        if (Match3Manager.Instance.GameBoard.GetNeighbourRightCell(CurrentCell) == PreviousCell || Match3Manager.Instance.GameBoard.GetNeighbourRightCell(CurrentCell) == NextCell)
        {
            return true;
        }
        return false;
    }

    private bool IsLeftPathExist()
    {
        if (Match3Manager.Instance.GameBoard.GetNeighbourLeftCell(CurrentCell) == PreviousCell || Match3Manager.Instance.GameBoard.GetNeighbourLeftCell(CurrentCell) == NextCell)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// For straight moves, a shared row gives RIGHT only for a column gap of -2 (previous column 2,
    /// next column 4) and LEFT for any other gap; a shared column gives DOWN for a row gap of -2,
    /// otherwise UP.
    /// </summary>
    public PathDirection GetPathDirection(GameBoardCell previousCell, GameBoardCell currentCell, GameBoardCell nextCell)
    {
        if ((previousCell.Row - nextCell.Row) == 0)
        {
            if ((previousCell.Column - nextCell.Column) == -2)
            {
                return PathDirection.RIGHT;
            }
            else
            {
                return PathDirection.LEFT;
            }
        }

        if ((previousCell.Column - nextCell.Column) == 0)
        {
            if ((previousCell.Row - nextCell.Row) == -2)
            {
                return PathDirection.DOWN;
            }
            else
            {
                return PathDirection.UP;
            }
        }

        // Corners are named by the entering direction, then the leaving one, and a lower row
        // counts as up. Previous at column 2, row 5, current at 3,5 and next at 3,4 give gaps of
        // -1 and 1 to next and -1 and 0 to current, so RIGHT_UP. Any other layout, such as a
        // portal jump, returns NONE.
        if ((previousCell.Column - nextCell.Column) == -1 && (previousCell.Row - nextCell.Row) == 1 && (previousCell.Column - currentCell.Column) == -1 && (previousCell.Row - currentCell.Row) == 0)
        {
            return PathDirection.RIGHT_UP;
        }

        if ((previousCell.Column - nextCell.Column) == -1 && (previousCell.Row - nextCell.Row) == -1 && (previousCell.Column - currentCell.Column) == -1 && (previousCell.Row - currentCell.Row) == 0)
        {
            return PathDirection.RIGHT_DOWN;
        }

        if ((previousCell.Column - nextCell.Column) == 1 && (previousCell.Row - nextCell.Row) == 1 && (previousCell.Column - currentCell.Column) == 1 && (previousCell.Row - currentCell.Row) == 0)
        {
            return PathDirection.LEFT_UP;
        }

        if ((previousCell.Column - nextCell.Column) == 1 && (previousCell.Row - nextCell.Row) == -1 && (previousCell.Column - currentCell.Column) == 1 && (previousCell.Row - currentCell.Row) == 0)
        {
            return PathDirection.LEFT_DOWN;
        }

        if ((previousCell.Column - nextCell.Column) == -1 && (previousCell.Row - nextCell.Row) == -1 && (previousCell.Column - currentCell.Column) == 0 && (previousCell.Row - currentCell.Row) == -1)
        {
            return PathDirection.DOWN_RIGHT;
        }

        if ((previousCell.Column - nextCell.Column) == 1 && (previousCell.Row - nextCell.Row) == -1 && (previousCell.Column - currentCell.Column) == 0 && (previousCell.Row - currentCell.Row) == -1)
        {
            return PathDirection.DOWN_LEFT;
        }

        if ((previousCell.Column - nextCell.Column) == -1 && (previousCell.Row - nextCell.Row) == 1 && (previousCell.Column - currentCell.Column) == 0 && (previousCell.Row - currentCell.Row) == 1)
        {
            return PathDirection.UP_RIGHT;
        }

        if ((previousCell.Column - nextCell.Column) == 1 && (previousCell.Row - nextCell.Row) == 1 && (previousCell.Column - currentCell.Column) == 0 && (previousCell.Row - currentCell.Row) == 1)
        {
            return PathDirection.UP_LEFT;
        }

        return PathDirection.NONE;
    }

    public virtual void DestroyPath()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// This drawing hook is empty: every Draw method sets Type and passes it here, so an override
    /// decides how each PathType looks.
    /// </summary>
    protected virtual void RenderPath(PathType type)
    {
    }
}
