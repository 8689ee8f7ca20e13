/*
 * Drives a walker piece that advances one path point at a time from the board's start point to its
 * finish point, and periodically shows a hint trail along its remaining route. SyncUpdate steps
 * only when the piece has settled on its anchor cell: it releases or keeps reservations on the
 * next point, moves into the next cell, and reserves the cells ahead through
 * TryReservedItemWalkerPath. When the finish point is reached, FindTargetWithDelay plays out the
 * find-target animation, removes the walker and the target, and reports the victory item. Init
 * must run first, because it sets the path points, the static instance and the hint lists that the
 * other methods read. The hint loop started by StartShowHintPath repeats until it is stopped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

/// <summary>
/// One waypoint of the hint trail: the cell, its world position, and the tween time taken to reach
/// it from the previous waypoint.
/// </summary>
[Serializable]
public class ItemPathWalkerHint
{
    public GameBoardCell cell;
    public Vector3 pathPosition;
    public float timeMove;

    public ItemPathWalkerHint(GameBoardCell cell, bool startPoint, bool endPoint)
    {
        this.cell = cell;
        // Vector3 is a struct, so the position is copied once here and does not follow the cell
        // transform if it moves later.
        this.pathPosition = cell.CellTransform.position;
        // Start points get zero time so the trail snaps to them. For four plain cells the times
        // are 0, 0.2, 0.2 and 0.2, which gives a 0.6 second trail.
        if (startPoint)
        {
            this.timeMove = 0;
        }
        else
        {
            this.timeMove = ItemPathWalker.TIME_HINT_PATH_FOR_ONE_CELL;
        }
    }
}

/// <summary>
/// Item walker.
/// </summary>
public class ItemPathWalker : Item
{
    /// <summary>
    /// Set in Init to the most recently initialised walker.
    /// </summary>
    public static ItemPathWalker ItemPathWalkerInstance;

    /// <summary>
    /// Seconds the hint coroutine waits before each showing of the trail.
    /// </summary>
    private readonly float TIME_DEALY_SHOW_HINT_PATH_WALKER = 5f;
    /// <summary>
    /// Static so that ItemPathWalkerHint can read the per-cell tween time without an instance.
    /// </summary>
    public static float TIME_HINT_PATH_FOR_ONE_CELL = 0.2f;

    /// <summary>
    /// Point the walker stands on. It advances in SyncUpdate only after a successful move or on the
    /// final step into the finish.
    /// </summary>
    private GameBoardPath m_CurrentPointPath;
    /// <summary>
    /// Terminal point, compared by reference. Reaching it ends the walk.
    /// </summary>
    private GameBoardPath m_FinishPointPath;

    /// <summary>
    /// Direction depending on the cell in which the move will take place. Required for the correct execution of the method.
    /// Problems of collisions in the process of walking into the walls.
    /// </summary>
    private Direction m_MoveDirection;
    /// <summary>
    /// Used both as the movement speed and in the shrink tween duration (CELL_SIZE / speed), so the
    /// shrink lasts about one cell step.
    /// </summary>
    private readonly float WALKER_ITEM_SPEED = 8;

    /// <summary>
    /// Once true, SyncUpdate stops stepping the walker for good.
    /// </summary>
    private bool IsWalkerItemFindTarget;

    /// <summary>
    /// Shrink tween started on the last step into the finish. On arrival it is killed and the scale
    /// is reset to one.
    /// </summary>
    private Tweener m_TweenerScale;

    /// <summary>
    /// Handle for the repeating hint loop, so it can be stopped before a restart and before the
    /// walker is removed.
    /// </summary>
    private Coroutine m_HintPathWalkerCoroutine;

    /// <summary>
    /// Working copy of the hint path. It is trimmed to start at the hosting cell and consumed from
    /// the front as the trail moves.
    /// </summary>
    private List<ItemPathWalkerHint> m_HintPathList;
    private GameObject m_HintPathTrailGO;
    private Effects m_HintPathTraiEffects;
    private Tweener m_HintPathTweener;
    private List<GameBoardCell> m_WalkerPathListCell;
    /// <summary>
    /// Full hint path, built lazily and only once. Init resets it to null so that the next build
    /// reads the board's current path.
    /// </summary>
    private List<ItemPathWalkerHint> m_BaseHintPathList;

    /// <summary>
    /// Init the specified hostingCell.
    /// </summary>
    /// <param name="hostingCell">Hosting cell.</param>
    public override sealed void Init(bool itsFirstTimeGameBoardGenerate, GameBoardCell hostingCell, int itemLife, int type, bool isImmediatelyGenerateInCell = false, bool showBoosterAppearAnimation = false)
    {
        base.Init(itsFirstTimeGameBoardGenerate, hostingCell, itemLife, type, isImmediatelyGenerateInCell, showBoosterAppearAnimation);
        // The walker moves only through its own path logic. It is not pulled by board forces, and
        // it is marked blocked.
        SetIsSensitiveToForces(false);
        SetIsBlocked(true);
        // Every walk begins at the board's start point.
        m_CurrentPointPath = Match3Manager.Instance.GameBoard.StartPointItemWalkerPath;
        ItemPathWalkerInstance = this;

        SetAnimation(WalkerItemAnimDirection.ANIM_INDLE);
        SetMovementSpeed(WALKER_ITEM_SPEED);
        m_FinishPointPath = Match3Manager.Instance.GameBoard.FinishPointItemWalkerPath;
        IsWalkerItemFindTarget = false;

        m_BaseHintPathList = null;
        m_HintPathList = new List<ItemPathWalkerHint>();
    }

    public override sealed bool IsGamePieceItemAndCanBeSwapped()
    {
        return false;
    }

    /// <summary>
    /// The walker can't be destroyed.
    /// </summary>
    public override sealed bool DestroyGamePiece(GameBoardCell cell, WhoDestroyMeType whoDestroyMeType, Direction direction)
    {
        return false;
    }

    /// <summary>
    /// Syncs the Update.
    /// </summary>
    public override sealed void SyncUpdate()
    {
        // No stepping happens while the piece is animating, after it has found the target, or
        // while it passes through a portal.
        if (IsAnimating)
        {
            return;
        }
        if (IsWalkerItemFindTarget)
        {
            return;
        }
        if (GamePieceInPortal)
        {
            return;
        }
        // UpdatePosition moves the piece toward its anchor. Path decisions are made only once it
        // sits exactly on that position.
        UpdatePosition();
        if (m_PieceIsAtAnchorCellPosition)
        {
            if (HostingCell)
            {
                // m_CurrentPointPath was already set to the finish on the previous step, so this
                // branch runs once the walker settles in the finish cell.
                if (m_CurrentPointPath == m_FinishPointPath)
                {
                    SetAnimation(WalkerItemAnimDirection.ANIM_FIND_TARGET);
                    IsWalkerItemFindTarget = true;
                    SetPieceIsStable(true);

                    if (m_TweenerScale != null)
                    {
                        m_TweenerScale.Kill();
                        m_TweenerScale = null;
                    }
                    m_Transform.localScale = Vector3.one;

                    // we remove walker path from the cells because walker reach a target
                    Match3Manager.Instance.GameBoard.RemoveItemWalkerPath();

                    StartCoroutine(FindTargetWithDelay());
                    return;
                }
                else
                {
                    // On the last step the content is placed directly into the finish cell with
                    // ChangeCellContent instead of MoveItemTo. Setting the current point to the
                    // finish makes the arrival branch run on a later update.
                    if (m_CurrentPointPath.NextPointPath == m_FinishPointPath)
                    {
                        m_TweenerScale = m_Transform.DOScale(Vector3.zero, GameBoardCell.CELL_SIZE / WALKER_ITEM_SPEED);

                        m_CurrentPointPath.ItPassedStage();
                        ChangeCellContent(m_FinishPointPath.CurrentCell);
                        m_CurrentPointPath = m_FinishPointPath;
                        return;
                    }
                    else
                    {
                        // Here we remove reserver before walker from next finish where he wants to devour content
                        if (m_CurrentPointPath.NextPointPath.CurrentCell.IsLocked == false)
                        {
                            m_CurrentPointPath.NextPointPath.SetReservedItemWalkerPath(false);
                        }
                        // if the next cell is a portal exit we keep the next point reserved
                        if (m_CurrentPointPath.NextCell.HasOutPortal)
                        {
                            m_CurrentPointPath.NextPointPath.SetReservedItemWalkerPath(true);
                        }

                        // on a successful move the current point is passed and the walker advances to the next one
                        if (MoveItemToNextCell())
                        {
                            m_CurrentPointPath.ItPassedStage();
                            m_CurrentPointPath = m_CurrentPointPath.NextPointPath;
                            TryReservedItemWalkerPath(m_CurrentPointPath.NextPointPath);
                        }
                        else
                        {
                            // The current point is unchanged, so the move is retried on a later
                            // SyncUpdate. Meanwhile the walker idles and reports itself stable.
                            SetAnimation(WalkerItemAnimDirection.ANIM_INDLE);
                            SetPieceIsStable(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The placeholder flying piece is registered before the delay and removed after it, so the
    /// victory check is bracketed by the find-target animation.
    /// </summary>
    private IEnumerator FindTargetWithDelay()
    {
        var temp = new FlyingPieceToVictoryConditionUI();
        Match3Manager.Instance.AddFlyingPieceToVictoryConditionUI(temp);

        // Lets a frame pass after ANIM_FIND_TARGET was set, before the current state length is
        // read.
        yield return null;

        // Stays zero without an animator, so the wait is skipped.
        float timeDelayBeforeDestroy = 0f;
        if (m_Animator)
        {
            timeDelayBeforeDestroy = m_Animator.GetCurrentAnimatorStateInfo(0).length;
        }

        WrapperMatch3Sound.Instance.PlaySound_ItemWalkerFindChest();
        yield return new WaitForSeconds(timeDelayBeforeDestroy);

        Match3Manager.Instance.CheckVictoryAndRemoveFlyingPieceToVictoryConditionUI(temp);

        // The hint loop is stopped before the walker and the target are removed from the board.
        ResetShowHintPathWalkerCoroutine();
        Match3Manager.Instance.GameBoard.RemoveItemPathWalkerAndItemPathTarget();

        Match3Manager.Instance.CheckOrAddVictoryItem(ItemType.ITEM_PATH_TARGET, true, m_Transform, true);
    }

    /// <summary>
    /// Tries the reserved item walker path.
    /// </summary>
    /// <param name="nextPointPath">Next point path.</param>
    public void TryReservedItemWalkerPath(GameBoardPath nextPointPath = null)
    {
        // No reservations are made in editor mode.
        if (Match3Manager.Instance.IsEditor)
        {
            return;
        }

        if (m_CurrentPointPath == m_FinishPointPath)
        {
            return;
        }

        // With no argument, reserving starts at the point after the current one.
        if (nextPointPath == null)
        {
            nextPointPath = m_CurrentPointPath.NextPointPath;
        }

        GameBoardCell cell = nextPointPath.CurrentCell;

        if (cell != null)
        {
            // Reserving stops at a wall between the point's previous and current cells. The call
            // also writes m_MoveDirection.
            if (!GameBoardCell.IsWallOnPath(nextPointPath.PreviousCell, nextPointPath.CurrentCell, out m_MoveDirection))
            {
                // A point is reserved when its cell is already locked by the walker, is empty, or
                // holds content being destroyed, and the method then recurses to the next point.
                // For example, with points A (empty), B (empty) and C (stable content), A and B
                // are reserved and the recursion stops at C.
                if ((cell.IsLockedCellByItemPathWalker == true)
                        || !cell.HasContent
                    || ((cell.HasContent == true) && cell.Content.IsDestroyingProcess))
                {
                    nextPointPath.SetReservedItemWalkerPath(true);
                    TryReservedItemWalkerPath(nextPointPath.NextPointPath);
                }
            }
        }
    }

    /// <summary>
    /// Tries the unreserved item walker path.
    /// </summary>
    /// <param name="pointPath">Point path.</param>
    public void TryUnreservedItemWalkerPath(GameBoardPath pointPath)
    {
        // Walks from the given point toward the finish, clearing the reservation on each
        // walker-locked cell that has no portal. The finish point itself is never released.
        if ((pointPath != null) && (pointPath != m_FinishPointPath))
        {
            GameBoardCell cell = pointPath.CurrentCell;

            if (cell != null)
            {
                if (cell.IsLockedCellByItemPathWalker == true && !cell.HasPortal)
                {
                    pointPath.SetReservedItemWalkerPath(false);
                }
            }
            TryUnreservedItemWalkerPath(pointPath.NextPointPath);
        }
    }

    /// <summary>
    /// Moves the item to the next cell of the path.
    /// </summary>
    /// <returns></returns>
    private bool MoveItemToNextCell()
    {
        // The direction comes from the row and column difference between the current and next
        // cells. Moving from row 3, column 2 to row 4, column 2 gives a row difference of -1, so
        // the direction is Down. Cells that are not orthogonally adjacent give None.
        GameBoardCell startCell = m_CurrentPointPath.CurrentCell;
        GameBoardCell endCell = m_CurrentPointPath.NextCell;

        Direction moveDirection;

        if ((startCell.Column - endCell.Column == 0) && (Math.Abs(startCell.Row - endCell.Row) == 1))
        {
            // This means we want to move along ROWS
            if (startCell.Row - endCell.Row < 0)
            {
                // Moving Down (to larger row)
                moveDirection = Direction.Down;
            }
            else
            {
                // Moving Up (to smaller row)
                moveDirection = Direction.Up;
            }
        }
        else if ((startCell.Row - endCell.Row == 0) && (Math.Abs(startCell.Column - endCell.Column) == 1))
        {
            // This means we want to move along COLUMNS
            if (startCell.Column - endCell.Column < 0)
            {
                // Moving Right (to larger column)
                moveDirection = Direction.Right;
            }
            else
            {
                // Moving Left (to smaller coolumn)
                moveDirection = Direction.Left;
            }
        }
        else
        {
            // Just do nothing. Maybe end cell is null, or the movement direction if Diagonal (or ... came back to the initial cell). 
            // NO Swap condition met.
            moveDirection = Direction.None;
        }

        // The animation and the sound change only when the move succeeds.
        if (MoveItemTo(moveDirection))
        {
            ChangeAnimation(moveDirection);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Changes the animation.
    /// </summary>
    /// <param name="direction">Direction.</param>
    private void ChangeAnimation(Direction direction)
    {
        // Each of the four directions sets its matching animation and plays the move sound. None
        // sets idle without a sound.
        if (direction == Direction.Left)
        {
            SetAnimation(WalkerItemAnimDirection.ANIM_LEFT);

            WrapperMatch3Sound.Instance.PlaySound_PathTargetMove();
        }
        else if (direction == Direction.Right)
        {
            SetAnimation(WalkerItemAnimDirection.ANIM_RIGHT);

            WrapperMatch3Sound.Instance.PlaySound_PathTargetMove();
        }
        else if (direction == Direction.Up)
        {
            SetAnimation(WalkerItemAnimDirection.ANIM_UP);

            WrapperMatch3Sound.Instance.PlaySound_PathTargetMove();
        }
        else if (direction == Direction.Down)
        {
            SetAnimation(WalkerItemAnimDirection.ANIM_DOWN);

            WrapperMatch3Sound.Instance.PlaySound_PathTargetMove();
        }
        else if (direction == Direction.None)
        {
            SetAnimation(WalkerItemAnimDirection.ANIM_INDLE);
        }
    }

    /// Set new animation
    private void SetAnimation(WalkerItemAnimDirection animDirection)
    {
        if (m_Animator)
        {
            // The enum is cast to int, so its values must match the integers the animator's
            // Direction parameter expects.
            m_Animator.SetInteger("Direction", (int)animDirection);
        }
    }

    /// <summary>
    /// Determines whether this instance is game piece stable on gameboard.
    /// </summary>
    /// <returns><c>true</c> if this instance is game piece stable on gameboard; otherwise, <c>false</c>.</returns>
    public override bool IsGamePieceStableOnGameboard()
    {
        // Reports unstable while animating, even when the base class would report stable.
        if (IsAnimating)
        {
            return false;
        }
        return base.IsGamePieceStableOnGameboard();
    }

    /// <summary>
    /// Determines whether this instance is game piece can move to walker portal the specified cell.
    /// </summary>
    /// <returns><c>true</c> if this instance is game piece can move to walker portal the specified cell; otherwise, <c>false</c>.</returns>
    /// <param name="cell">Cell.</param>
    protected override bool IsGamePieceCanMoveToWalkerPortal(GameBoardCell cell)
    {
        // this item only move from point to point not ordinary moving from cell 2 cell
        return true;
    }

    /// <summary>
    /// Determines whether this instance can cliclk by boster hummer.
    /// </summary>
    /// <returns><c>true</c> if this instance can cliclk by boster hummer; otherwise, <c>false</c>.</returns>
    public override sealed bool CanClickByBoosterHummer()
    {
        return false;
    }

    #region Hint path

    public void StartShowHintPath()
    {
        // Stopping the old coroutine first keeps a single hint loop running.
        ResetShowHintPathWalkerCoroutine();
        m_HintPathWalkerCoroutine = StartCoroutine(ShowHintPathWalkerCoroutine());
    }

    private void ResetShowHintPathWalkerCoroutine()
    {
        if (null != m_HintPathWalkerCoroutine)
        {
            StopCoroutine(m_HintPathWalkerCoroutine);
        }
    }

    private void CalculateHintPath()
    {
        // First cell: time 0. Last cell: the normal time. In-portal cells: the normal time.
        // Out-portal cells: time 0, so the trail jumps across the portal. For cells [S, a, In,
        // Out, b, F] the times are 0, 0.2, 0.2, 0, 0.2 and 0.2.
        if (m_BaseHintPathList == null)
        {
            m_BaseHintPathList = new List<ItemPathWalkerHint>();
            var MatchListPath = Match3Manager.Instance.GameBoard.GetCurrentHintWalkerPathListCells();
            for (int i = 0; i < MatchListPath.Count; i++)
            {
                if (i == 0)
                {
                    m_BaseHintPathList.Add(new ItemPathWalkerHint(MatchListPath[i], true, false));
                }
                else if (i == MatchListPath.Count - 1)
                {
                    m_BaseHintPathList.Add(new ItemPathWalkerHint(MatchListPath[i], false, true));
                }
                else
                {
                    if (MatchListPath[i].HasPortal)
                    {
                        if (MatchListPath[i].HasInPortal)
                        {
                            m_BaseHintPathList.Add(new ItemPathWalkerHint(MatchListPath[i], false, true));
                        }
                        else
                        {
                            m_BaseHintPathList.Add(new ItemPathWalkerHint(MatchListPath[i], true, false));
                        }
                    }
                    else
                    {
                        m_BaseHintPathList.Add(new ItemPathWalkerHint(MatchListPath[i], false, false));
                    }
                }
            }
        }
    }

    private IEnumerator ShowHintPathWalkerCoroutine()
    {
        // Each cycle waits 5 seconds, shows the trail, waits for its length plus 0.3 seconds, then
        // restarts. A 0.8 second trail starts the next wait 1.1 seconds after it was shown.
        yield return new WaitForSeconds(TIME_DEALY_SHOW_HINT_PATH_WALKER);
        float timeShowHint = ShowPathWalkerHint();
        yield return new WaitForSeconds(timeShowHint + 0.3f);
        StartShowHintPath();
    }

    private void BuildHintPath()
    {
        CalculateHintPath();
        // The copy keeps the base list intact for later cycles.
        m_HintPathList = new List<ItemPathWalkerHint>(m_BaseHintPathList);

        // Leading waypoints are dropped until the hosting cell is first. If the hosting cell is
        // not on the path, the list ends empty.
        while (m_HintPathList.Count > 0)
        {
            if (m_HintPathList[0].cell != HostingCell)
            {
                m_HintPathList.RemoveAt(0);
            }
            else if (m_HintPathList[0].cell == HostingCell)
            {
                break;
            }
        }
    }

    private void ShowHintTrail()
    {
        // Any running step tween is killed before the next one starts.
        KillDoTween();
        // Outside the playing or booster state the trail is removed at once. The null effect then
        // falls to the else branch, which does nothing.
        if (!Match3Manager.Instance.IsPlayingOrBoosterState)
        {
            DestroyHintTrail();
        }

        // Tween chain: place the trail at the first waypoint, tween to the second using its time,
        // then drop the first and recurse. The chain ends and the trail is destroyed when one
        // waypoint remains.
        if (m_HintPathList.Count > 1 && m_HintPathTraiEffects)
        {
            m_HintPathTraiEffects.SetLocalPosition(m_HintPathList[0].pathPosition);

            m_HintPathTweener = m_HintPathTrailGO.transform.DOLocalMove(m_HintPathList[1].pathPosition, m_HintPathList[1].timeMove).OnComplete(() =>
                    {
                        m_HintPathList.RemoveAt(0);
                        ShowHintTrail();
                    });
        }
        else
        {
            if (m_HintPathTraiEffects != null)
            {
                DestroyHintTrail();
            }
        }
    }

    private void DestroyHintTrail()
    {
        // Returns the effect to the pool. Clearing the references stops ShowHintTrail from driving
        // it.
        m_HintPathTraiEffects.Stop(Match3Manager.Instance.GamePoolTransform);
        m_HintPathTraiEffects = null;
        m_HintPathTrailGO = null;
    }

    private void KillDoTween()
    {
        if (m_HintPathTweener != null)
        {
            m_HintPathTweener.Kill();
        }
        m_HintPathTweener = null;
    }

    private float ShowPathWalkerHint()
    {
        BuildHintPath();
        float hintTotalTime = 0;
        // Out-portal waypoints add zero, so the total covers only real cell steps.
        for (int i = 0; i < m_HintPathList.Count; i++)
        {
            hintTotalTime += m_HintPathList[i].timeMove;
        }

        // The trail is spawned only when the trimmed path has at least one waypoint. The returned
        // total sets the coroutine's wait.
        if (m_HintPathList.Count > 0)
        {
            m_HintPathTrailGO = SimplePool.Spawn(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsHintWalkerPathPrefab(), Vector3.zero, Quaternion.identity, Match3Manager.Instance.GamePoolTransform);
            m_HintPathTraiEffects = m_HintPathTrailGO.GetComponent<Effects>();
            m_HintPathTraiEffects.Init(Match3Manager.Instance.GamePoolTransform, false, null);

            ShowHintTrail();
        }
        return hintTotalTime;
    }

    #endregion Hint path
}
