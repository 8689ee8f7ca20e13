/*
 * Adds falling movement to a board piece. Each SyncUpdate slides the transform toward its cell's
 * anchor. Once the piece has arrived, it tries to move one cell down, then diagonally into
 * neighbouring columns that IsColumnBlocked reports as closed. Changing cells is logical and
 * immediate through ChangeCellContent, which empties the old cell and re-hosts the piece, while
 * the visual slide catches up over later frames. Explosion forces are added as a per-frame offset
 * that UpdatePosition removes at the start of the next frame. Entering a portal suspends updates
 * until EndTeleportation is called.
 */
using System;
using UnityEngine;

public class GameBoardPieceMovement : GameBoardPiece
{
    /// <summary>
    /// In local units per second, since each step is scaled by Time.deltaTime.
    /// </summary>
    private const float DEFAULT_MOVEMENT_SPEED = 13.0f;
    /// <summary>
    /// Ratio of a cell's diagonal to its side, √2 for any nonzero CELL_SIZE, so a diagonal step
    /// takes as long as a straight one. Example: speed 13 becomes about 18.38.
    /// </summary>
    private static float MOVEMENT_SPEED_DIAGONAL_KOEF = Mathf.Sqrt(GameBoardCell.CELL_SIZE * GameBoardCell.CELL_SIZE + GameBoardCell.CELL_SIZE * GameBoardCell.CELL_SIZE) / GameBoardCell.CELL_SIZE;

    protected bool GamePieceInPortal { get; private set; }
    /// <summary>
    /// Set once the transform reaches the anchor; it gates the next move in SyncUpdate and makes
    /// arrival handling run once per arrival.
    /// </summary>
    protected bool m_PieceIsAtAnchorCellPosition;

    /// <summary>
    /// Local position the piece slides toward inside its hosting cell; Init keeps only the z depth
    /// set by base Init.
    /// </summary>
    private Vector3 m_AnchoredPosition;
    private Vector3 m_MovementTarget;

    public DateTime GamePieceStopMovementTime { get; private set; }

    public bool IsSensitiveToForces { get; private set; }

    private float DefaultMovementSpeed { get; set; }

    public float MovementSpeed { get; private set; }

    /// <summary>
    /// Set on every cell change and consumed once the piece is stable again, so PieceFallingNotify
    /// fires once per completed fall.
    /// </summary>
    private bool m_IsNeedFallingNotify;

    /// <summary>
    /// True while a force offset from the previous frame is still applied and must be undone.
    /// </summary>
    private bool m_NeedUpdatePositionByExplosionForceEffect;
    private Vector3 m_CurrentForceEffect;
    private Vector3 m_PreviousForceEffect;

    private Vector3 m_NextPositionWithOvershoot;
    /// <summary>
    /// Distance the last frame's step would have carried the piece past its target, spent in the
    /// next cell so a continuous fall loses no distance.
    /// </summary>
    private Vector3 m_OvershootDistanceVector;

    /// <summary>
    /// Scratch results of IsDiagonalMovementAvaliable, overwritten on each call.
    /// </summary>
    private GameBoardCell m_NeightbourRightOneOrLeftOneCell;
    private GameBoardCell m_TakeCell;
    private Direction m_TakeCellMovementDirection;


    public override void Init(int life = 1, Transform parent = null)
    {
        base.Init(life, parent);

        // x and y are zero so the piece settles at its cell's origin.
        m_AnchoredPosition = new Vector3(0.0f, 0.0f, m_Transform.localPosition.z);
        m_PieceIsAtAnchorCellPosition = false;
        IsBlocked = false;

        GamePieceInPortal = false;
        IsSensitiveToForces = false;

        DefaultMovementSpeed = DEFAULT_MOVEMENT_SPEED;
        MovementSpeed = DefaultMovementSpeed;

        m_OvershootDistanceVector = Vector3.zero;

        m_NeedUpdatePositionByExplosionForceEffect = false;
    }

    protected void UpdatePosition()
    {
        m_MovementTarget = m_AnchoredPosition;
        m_CurrentForceEffect = GetExplosionForceEffect();

        if (m_NeedUpdatePositionByExplosionForceEffect )
        {
            // The previous frame's force offset is removed before moving, so offsets never
            // accumulate into the real position.
            m_Transform.localPosition -= m_PreviousForceEffect;
            if (m_CurrentForceEffect == Vector3.zero)
            {
                m_NeedUpdatePositionByExplosionForceEffect = false;
            }
        }

        if (m_Transform.localPosition != m_MovementTarget)
        {
            // Unclamped step toward the target; subtracting the clamped MoveTowards result gives
            // the overshoot. Example: 0.1 away at speed 13 and deltaTime 0.016 gives a 0.208 step,
            // so the overshoot is 0.108.
            m_NextPositionWithOvershoot = m_Transform.localPosition + (m_MovementTarget - m_Transform.localPosition).normalized * MovementSpeed * Time.deltaTime;
            m_Transform.localPosition = Vector3.MoveTowards(m_Transform.localPosition, m_MovementTarget, MovementSpeed * Time.deltaTime);

            m_PieceIsAtAnchorCellPosition = false;
            m_OvershootDistanceVector = m_NextPositionWithOvershoot - m_Transform.localPosition;
        }

        // Runs once per arrival: it restores the default speed after a diagonal move, stamps the
        // stop time and calls the hook.
        if (!m_PieceIsAtAnchorCellPosition && m_Transform.localPosition == m_MovementTarget)
        {
            MovementSpeed = DefaultMovementSpeed;
            m_Transform.localPosition = m_MovementTarget;            

            m_PieceIsAtAnchorCellPosition = true;
            SetGamePieceStopMovementTime();

            GamePieceStopMovement();
        }

        // Applied after the arrival check so the offset does not count against reaching the
        // anchor; the next frame removes it.
        if (m_CurrentForceEffect != Vector3.zero)
        {
            m_NeedUpdatePositionByExplosionForceEffect = true;

            m_Transform.localPosition += m_CurrentForceEffect;

            m_PreviousForceEffect = m_CurrentForceEffect;
        }
    }

    /// <summary>
    /// Called right after re-hosting. The anchor is now relative to the new cell, so the piece is
    /// pushed toward it by the leftover overshoot, which is then spent.
    /// </summary>
    private void UpdatePositionOverInThisStep()
    {
        m_MovementTarget = m_AnchoredPosition;

        if (m_Transform.localPosition != m_MovementTarget)
        {
            m_Transform.localPosition = Vector3.MoveTowards(m_Transform.localPosition, m_MovementTarget, m_OvershootDistanceVector.magnitude);
            m_OvershootDistanceVector = Vector3.zero;
        }
    }

    public override void SyncUpdate()
    {
        if (IsBlocked)
        {
            return;
        }

        if (GamePieceInPortal)
        {
            return;
        }

        UpdatePosition();

        // While a force offset is active, covers are not updated and no move is attempted.
        if (m_NeedUpdatePositionByExplosionForceEffect )
        {
            return;
        }

        if (ChildCover.Count > 0)
        {
            // Covers get their own update, so movable covers follow as well.
            foreach (GameBoardPiece piece in ChildCover)
            {
                piece.SyncUpdate();
            }
        }
               

        if (m_PieceIsAtAnchorCellPosition && HostingCell)
        {
            // A failed downward move marks the piece stable. A successful one re-hosts it through
            // SetHostingCell, which marks it unstable, so the diagonal attempts below are skipped.
            if (!MoveItemTo(Direction.Down))
            {
                SetPieceIsStable(true);
            }            

            // The cell's side flag chooses which diagonal to try first; MoveItemTo flips it after
            // each diagonal move, so diagonal fills alternate sides.
            Direction firstCheckDirection = HostingCell.MovementSideFlag ? Direction.DownRight : Direction.DownLeft;

            // A diagonal is tried only toward a column that IsColumnBlocked reports as blocked;
            // after one succeeds, IsStable is false and the other is skipped.
            if (IsStable && IsColumnBlocked(firstCheckDirection.x))
            {
                if (IsDiagonalMovementAvaliable(firstCheckDirection))
                {
                    if (MoveItemTo(firstCheckDirection))
                    {
                        SetDiagonalMovementSpeed();
                    }
                    
                }                
            }

            Direction secondCheckDirection = firstCheckDirection == Direction.DownLeft ? Direction.DownRight : Direction.DownLeft;

            if (IsStable && IsColumnBlocked(secondCheckDirection.x))
            {
                if (IsDiagonalMovementAvaliable(secondCheckDirection))
                {
                    if (MoveItemTo(secondCheckDirection))
                    {
                        SetDiagonalMovementSpeed();
                    }
                }                
            }

            // Fires only once the piece has settled after at least one cell change.
            if (IsStable && m_IsNeedFallingNotify)
            {
                m_IsNeedFallingNotify = false;
                PieceFallingNotify();
            }
        }

    }

    /// <summary>
    /// Returns true when the target or the side cell is missing, or when the target cell's
    /// take-side flag matches this direction. It returns false only when the side neighbour holds
    /// unblocked content that could move in the reversed direction but not down, leaving the target
    /// to that content.
    /// </summary>
    private bool IsDiagonalMovementAvaliable(Direction gameBoardPieceDirection)
    {
        m_TakeCell = Match3Manager.Instance.GameBoard.GetNeighbourCellByDirection(HostingCell, gameBoardPieceDirection);
        if (m_TakeCell != null)
        {
            m_TakeCellMovementDirection = (m_TakeCell.TakeMovementSideFlag) ? Direction.DownRight : Direction.DownLeft;
        }

        if (gameBoardPieceDirection == Direction.DownRight)
        {
            m_NeightbourRightOneOrLeftOneCell = Match3Manager.Instance.GameBoard.GetCellNeighbourRightOne(HostingCell);
        }
        else if (gameBoardPieceDirection == Direction.DownLeft)
        {
            m_NeightbourRightOneOrLeftOneCell = Match3Manager.Instance.GameBoard.GetCellNeighbourLeftOne(HostingCell);
        }

        if (m_NeightbourRightOneOrLeftOneCell == null || m_TakeCell == null)
        {
            return true;
        }

        if (m_TakeCellMovementDirection == gameBoardPieceDirection)
        {
            return true;
        }

        if (m_NeightbourRightOneOrLeftOneCell != null &&
            m_NeightbourRightOneOrLeftOneCell.HasContent &&
            !m_NeightbourRightOneOrLeftOneCell.Content.IsBlocked &&
            m_NeightbourRightOneOrLeftOneCell.Content.IsGameBoardPieceHasPotentialAbilityToMove(Direction.ReverseDirection(gameBoardPieceDirection)) &&
            !m_NeightbourRightOneOrLeftOneCell.Content.IsGameBoardPieceHasPotentialAbilityToMove(Direction.Down))
        {
            return false;
        }        

        return true;
    }

    private void SetDiagonalMovementSpeed()
    {
        // Restored to the default when the piece reaches its anchor.
        MovementSpeed = MOVEMENT_SPEED_DIAGONAL_KOEF * DefaultMovementSpeed;
    }

    protected bool MoveItemTo(Direction direction)
    {
        GameBoardCell neightbourCell = Match3Manager.Instance.GameBoard.GetCell(HostingCell.Column + direction.x, HostingCell.Row + direction.y);

        // An active in-portal on the hosting cell overrides any direction: the piece becomes
        // unstable and in-portal, teleportation starts, and true is returned.
        if (HostingCell.HasInPortal && HostingCell.Portal.CanTeleportItem())
        {
            SetPieceIsStable(false);
            GamePieceInPortal = true;
            HostingCell.Portal.Teleportation();
            return true;
        }

        // A target fed by an out-portal is refused while the in-portal cell holds unblocked
        // content.
        if (neightbourCell != null && 
            neightbourCell.HasOutPortal && 
            neightbourCell.Portal.HostingInPortalCell.HasContent && 
            !neightbourCell.Portal.HostingInPortalCell.Content.IsBlocked)
        {
            return false;
        }

        // The potential-move check also makes sure the neighbour is not null before its lock flags
        // are read.
        if (IsGameBoardPieceHasPotentialAbilityToMove(direction) && !neightbourCell.IsLockedCellByItemPathWalker && !neightbourCell.IsLocked)
        {
            if (direction == Direction.DownLeft || direction == Direction.DownRight)
            {
                // The source cell's side flag flips before leaving; after the move HostingCell is
                // the target, and its take-side flag flips.
                HostingCell.SetMovementSideFlag(!HostingCell.MovementSideFlag);
            }
            
            ChangeCellContent(neightbourCell);
           
            // Spends the previous frame's overshoot at once, so the fall keeps its pace across
            // cells.
            UpdatePositionOverInThisStep();

            if (direction == Direction.DownLeft || direction == Direction.DownRight)
            {
                HostingCell.SetTakeMovementSideFlag(!HostingCell.TakeMovementSideFlag);
            }

            return true;
        }

        return false;
    }


    /// <summary>
    /// With IsBlock wall.
    /// </summary>
    public sealed override bool IsGameBoardPieceHasPotentialAbilityToMove(Direction direction)
    {
        // Requires an existing, empty target with no wall in between that passes the walker-portal
        // rule; this piece's own blocked state is not checked.
        GameBoardCell neightbourCell = Match3Manager.Instance.GameBoard.GetCell(HostingCell.Column + direction.x, HostingCell.Row + direction.y);

        if (neightbourCell != null && !neightbourCell.HasContent && !HostingCell.IsWallOnTheWay(direction) && IsGamePieceCanMoveToWalkerPortal(neightbourCell))
        {
            return true;
        }

        return false;
    }

    protected virtual bool IsGamePieceCanMoveToWalkerPortal(GameBoardCell cell)
    {
        return !cell.IsWalkerPortal;
    }

    public void ChangeCellContent(GameBoardCell cell)
    {
        // The old cell must be emptied before SetHostingCell, which also marks the piece unstable.
        HostingCell.SetContent(null);
        SetHostingCell(cell);
        
        m_IsNeedFallingNotify = true;
    }

    public void EndTeleportation()
    {
        GamePieceInPortal = false;
    }

    /// <summary>
    /// Walks the neighbouring column from this row toward row 0 until one cell decides. A missing
    /// cell, blocked content, a bottom wall or a walker lock gives true, while a spawn cell or any
    /// other content gives false. An out-portal counts as open only while its in-portal holds
    /// unblocked content. Running past row 0 gives true.
    /// </summary>
    private bool IsColumnBlocked(int stepX)
    {
        int column = HostingCell.Column + stepX;

        for (int row = HostingCell.Row; row >= 0; row--)
        {
            GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(column, row);
            if (cell != null)
            {
                if (cell.HasContent && cell.Content.IsBlocked)
                {
                    return true;
                }

                if (cell.HasBottomWall)
                {
                    return true;
                }

                if (cell.IsLockedCellByItemPathWalker)
                {
                    return true;
                }
                if (cell.IsSpawnCell)
                {
                    return false;
                }
                if (cell.HasContent)
                {
                    return false;
                }
                if (cell.HasOutPortal)
                {
                    if (cell.Portal.HostingInPortalCell.HasContent && !cell.Portal.HostingInPortalCell.Content.IsBlocked)
                    {
                        return false;
                    }
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        return true;
    }

    public void SetIsNeedFallingNotify(bool value)
    {
        m_IsNeedFallingNotify = value;
    }

    private Vector3 GetExplosionForceEffect()
    {
        // Pieces not flagged as sensitive ignore explosion forces.
        if (!IsSensitiveToForces)
        {
            return Vector3.zero;
        }

        Vector3 forcesEffect = Match3Manager.Instance.GameBoard.GetExplosionForceEffect(HostingCell);

        return forcesEffect;
    }

    protected void SetIsSensitiveToForces(bool value)
    {
        IsSensitiveToForces = value;
    }


    protected void SetMovementSpeed(float value)
    {
        // Sets both values, so a later arrival resets speed to this value rather than to the
        // constant.
        DefaultMovementSpeed = value;
        MovementSpeed = DefaultMovementSpeed;
    }

    public void SetGamePieceStopMovementTime()
    {
        // Local wall-clock time, not game time.
        GamePieceStopMovementTime = DateTime.Now;
    }

    public override bool IsGamePieceStableOnGameboard()
    {
        if (!base.IsGamePieceStableOnGameboard())
        {
            return false;
        }

        // Blocked pieces count as stable; any other piece is stable only if no down or diagonal
        // cell is open to it.
        if (IsBlocked)
        {
            return true;
        }

        if (IsGameBoardPieceHasPotentialAbilityToMove(Direction.Down) || 
            IsGameBoardPieceHasPotentialAbilityToMove(Direction.DownLeft) ||
            IsGameBoardPieceHasPotentialAbilityToMove(Direction.DownRight))
        {
            return false;
        }

        return true;
    }

    public bool ItemHasPotentialAbilityToMove()
    {
        // Same open-cell test as the stability check, ignoring the stable, destroying and blocked
        // flags.
        if (IsGameBoardPieceHasPotentialAbilityToMove(Direction.Down) ||
            IsGameBoardPieceHasPotentialAbilityToMove(Direction.DownLeft) ||
            IsGameBoardPieceHasPotentialAbilityToMove(Direction.DownRight))
        {
            return true;
        }

        return false;
    }

    protected void SetAnchoredPosition(Vector3 anchorPosition)
    {
        m_AnchoredPosition = anchorPosition;
    }

    protected Vector3 GetAnchoredPosition()
    {
        return m_AnchoredPosition;
    }

    protected virtual void GamePieceStopMovement()
    {
    }

    protected virtual void PieceFallingNotify()
    {
    }

    protected sealed override void MoveGameBoardPieceToCenterCellInDestroyingProcess()
    {
        // Moves toward the target last set by UpdatePosition, at the current speed.
        if (m_Transform.localPosition != m_MovementTarget)
        {
            m_Transform.localPosition = Vector3.MoveTowards(m_Transform.localPosition, m_MovementTarget, MovementSpeed * Time.deltaTime);
        }
    }   
}
