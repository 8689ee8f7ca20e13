/*
 * Makes a cover walk one cell per step to a random neighbouring cell. Move runs once per step and
 * skips in several cases: the skip flag is cleared, there is no host cell, the host is not stable,
 * or another cover is on top. Otherwise it caches the four neighbours and tries them in random
 * order, first avoiding the cell it just left and then allowing it. MoveTo hands the cover to the
 * target piece and reparents it, and SyncUpdate slides the transform toward m_MovementTarget each
 * frame.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class TravelerCover : Cover
{
private const float MIN_DISTANCE_FOR_BEGIN_MOVE = 0.01f;
private const float DEFAULT_MOVEMENT_SPEED = 10.0f;

// PRIVATE аттрибуты

private readonly int DIRECTION_MOVE = 4;

private GameBoardCell m_TopCell;
private GameBoardCell m_RightCell;
private GameBoardCell m_BottomCell;
private GameBoardCell m_LeftCell;

/// <summary>
/// Cell the cover last left; the first pass of Move refuses to step straight back into it.
/// </summary>
private GameBoardCell m_PreviousMoveCell;

private bool m_IsMoved;
private bool m_IsCanMoveInThisStep = true;

// PUBLIC методы

public override void SyncUpdate()
{
    if (Vector2.Distance(m_Transform.localPosition, m_MovementTarget) > MIN_DISTANCE_FOR_BEGIN_MOVE)
    {
        // Moves at most 10 units per second in local space; within 0.01 of the target the position
        // is left as is.
        m_Transform.localPosition = Vector3.MoveTowards(m_Transform.localPosition, m_MovementTarget, DEFAULT_MOVEMENT_SPEED * Time.deltaTime);
    }
}

public void Move()
{
    // A cleared flag costs exactly one step: this call sets it again and returns without moving.
    if (m_IsCanMoveInThisStep == false)
    {
        m_IsCanMoveInThisStep = true;
        return;
    }

    if (HostingContent == null || HostingContent.HostingCell == null)
    {
        return;
    }

    if (HostingContent != null && !HostingContent.IsStable)
    {
        return;
    }

    if (HostingContent != null && HostingContent.HasChildCover == true && HostingContent.GetTopCover() != this)
    {
        return;
    }

    m_TopCell = HostingContent.HostingCell.GameBoard.GetNeighbourTopCell(HostingContent.HostingCell);
    m_RightCell = HostingContent.HostingCell.GameBoard.GetNeighbourRightCell(HostingContent.HostingCell);
    m_BottomCell = HostingContent.HostingCell.GameBoard.GetNeighbourBottomCell(HostingContent.HostingCell);
    m_LeftCell = HostingContent.HostingCell.GameBoard.GetNeighbourLeftCell(HostingContent.HostingCell);


    // m_IsMoved is shared with TryMoveTraveler, which stops once it turns true, so the fallback
    // pass runs only when the first pass found no cell.
    m_IsMoved = false;
    TryMoveTraveler(true);
    if (m_IsMoved == false)
    {
        TryMoveTraveler(false);
    }
}

// PRIVATE методы

private void TryMoveTraveler(bool moveWithAI)
{
    var direction = UnityEngine.Random.Range(0, DIRECTION_MOVE);
    for (int i = 0; i < DIRECTION_MOVE; i++)
    {
        if (m_IsMoved == true)
        {
            return;
        }

        // The offset accumulates, so each of the four directions is visited once: a start of 1
        // gives 1, 2, then 0 (2+2 mod 4), then 3 (0+3).
        direction = (direction + i) % DIRECTION_MOVE; 
        m_IsMoved = TryMoveTraveler(direction, moveWithAI);
        if (m_IsMoved == true && m_Animator != null)
        {
            m_Animator.SetTrigger("Move");
        }
    }
}

private bool TryMoveTraveler(int direction, bool moveWithAI)
{
    switch (direction)
    {
        case 0:
            // Direction 0 is up, 1 right, 2 down and 3 left. A neighbour has to exist, accept the
            // cover and have no wall between it and the current cell.
            if (m_TopCell && m_TopCell.CanGrabCell() == true && HostingContent.HostingCell.IsWallOnTheWay(Direction.Up) == false)
            {
                if ((moveWithAI == true && m_TopCell != m_PreviousMoveCell) || moveWithAI == false)
                {
                    m_PreviousMoveCell = HostingContent.HostingCell;
                    MoveTo(m_TopCell.Content);
                    return true;
                }
            }
            return false;             

        case 1:
            if (m_RightCell && m_RightCell.CanGrabCell() == true && HostingContent.HostingCell.IsWallOnTheWay(Direction.Right) == false)
            {
                if ((moveWithAI == true && m_RightCell != m_PreviousMoveCell) || moveWithAI == false)
                {
                    m_PreviousMoveCell = HostingContent.HostingCell;
                    MoveTo(m_RightCell.Content);
                    return true;
                }
            }
            return false;

        case 2:
            if (m_BottomCell && m_BottomCell.CanGrabCell() == true && HostingContent.HostingCell.IsWallOnTheWay(Direction.Down) == false)
            {
                if ((moveWithAI == true && m_BottomCell != m_PreviousMoveCell) || moveWithAI == false)
                {
                    m_PreviousMoveCell = HostingContent.HostingCell;
                    MoveTo(m_BottomCell.Content);
                    return true;
                }
            }
            return false;

        case 3:
            if (m_LeftCell && m_LeftCell.CanGrabCell() == true && HostingContent.HostingCell.IsWallOnTheWay(Direction.Left) == false)
            {
                if ((moveWithAI == true && m_LeftCell != m_PreviousMoveCell) || moveWithAI == false)
                {
                    m_PreviousMoveCell = HostingContent.HostingCell;
                    MoveTo(m_LeftCell.Content);
                    return true;
                }
            }
            return false;
        default:
            break;
    }
    return false;
}

private void MoveTo(GameBoardPiece newHostingContent)
{
    WrapperMatch3Sound.Instance.PlaySound_MoveTraveler();
    // The cover is detached from the old piece before HostingContent is reassigned, while that
    // field still points to it.
    HostingContent.RemoveChildCover();
    HostingContent = newHostingContent;
    HostingContent.AddChildCover(this);
    // SetParent keeps the world position, so the cover does not jump; SyncUpdate then slides it
    // within the new parent.
    m_Transform.SetParent(HostingContent.transform);
}

// OVERRIDE методы

protected sealed override void OnDestroyingGamePiece()
{
    // Takes the cover off the board's traveler list before the base teardown.
    Match3Manager.Instance.GameBoard.RemoveTraveler(this);
    base.OnDestroyingGamePiece();
}

public override CoverType GetCoverType()
{
    return CoverType.COVER_TRAVELER;
}

// PUBLIC методы

public void SetIsCanMoveInThisStep(bool value)
{
    m_IsCanMoveInThisStep = value;
}
}
