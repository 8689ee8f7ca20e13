/*
 * Flies a grow item to a board cell and generates it there. If the cell can no longer take it, a
 * coroutine searches outward for another cell and flies again. The target cell is unlocked by the
 * grow item on every arrival, and each retargeted cell is locked before the new flight, so lock
 * and unlock stay paired. The search checks one Manhattan ring around the last target per frame
 * until a ring yields a candidate; the candidates are shuffled and the first one is taken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingPieceGenerateGrowItem : FlyingPieceBase
{
    private GameBoardCell m_GameBoardCell;

    private Coroutine m_FindAnotherWayCoroutine;
    private bool m_NeedFindAnotherWay;

    private int m_FindWayRadius;

    public void Init(Transform startTransform, Transform finishTransform, GameBoardCell cell)
    {
        base.Init(startTransform, finishTransform, false);

        // The piece starts at a tenth of full size; any growth during flight comes from the
        // strategy.
        float scale = 0.1f;
        Transform.localScale = new Vector3(scale, scale, scale);

        m_GameBoardCell = cell;
        SetFlyingStrategy(new FlyStrategyGenerateGrowItem());
        m_Strategy.Fly(this, CallBack);

        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsGenerateGrowItemTrailPrefab());
        m_NeedFindAnotherWay = false;
    }

    protected override void CallBack()
    {
        // Unlocked before the check, so the check sees the cell without this piece's lock.
        m_GameBoardCell.UnLockCellByGrowItem();

        if (m_GameBoardCell.IsHasPotentialGenerateGrowItem())
        {
            Match3Manager.Instance.GameBoard.GenerateGrowItem(m_GameBoardCell);
            DestroyFlyingPiece();
        }
        else
        {
            m_NeedFindAnotherWay = true;
            // The handle is stored so that a later search can stop it.
            m_FindAnotherWayCoroutine = StartCoroutine(FindAnotherWayCoroutine());
        }
    }

    private void StopFindAnotherWayCoroutine()
    {
        if (m_FindAnotherWayCoroutine != null)
        {
            StopCoroutine(m_FindAnotherWayCoroutine);
        }
        m_FindAnotherWayCoroutine = null;
    }

    private IEnumerator FindAnotherWayCoroutine()
    {
        // This runs inside StartCoroutine before the new handle is stored, so it can only stop and
        // clear an earlier search's handle.
        StopFindAnotherWayCoroutine();

        m_FindWayRadius = 1;

        while (m_NeedFindAnotherWay)
        {
            List<GameBoardCell> gameBoardCellsForGrowBlockItemsList = GetGameBoardCellsForGrowBlockItemsList();
            if (gameBoardCellsForGrowBlockItemsList.Count > 0)
            {
                // After shuffling, element 0 is a random pick among the cells on this ring.
                gameBoardCellsForGrowBlockItemsList.Shuffle();
                m_GameBoardCell = gameBoardCellsForGrowBlockItemsList[0];
                // The new flight starts from the piece's current position.
                SetStartTransform(transform);
                SetFinishTransform(m_GameBoardCell.CellTransform);

                // Locked for the new flight; CallBack unlocks it on arrival.
                m_GameBoardCell.LockCellByGrowItem();

                SetFlyingStrategy(new FlyStrategyMoveGrowItem());
                m_Strategy.Fly(this, CallBack);
                m_NeedFindAnotherWay = false;
            }
            // The radius grows by one per frame and wraps to 1 after MAX_ROW, so the search cycles
            // over rings 1..MAX_ROW while no cell qualifies.
            m_FindWayRadius = m_FindWayRadius + 1 > GameBoard.MAX_ROW ? 1 : m_FindWayRadius + 1;
            yield return null;
        }
    }

    private List<GameBoardCell> GetGameBoardCellsForGrowBlockItemsList()
    {
        List<GameBoardCell> listCells = new List<GameBoardCell>();
        // Keeps the positions of the (2r+1)-wide square at exact Manhattan distance r from the
        // last target. For r = 2 that is 8 cells, such as offsets (0,±2), (±2,0) and (±1,±1).
        for (int i = 0; i <= m_FindWayRadius * 2; i++)
        {
            for (int j = 0; j <= m_FindWayRadius * 2; j++)
            {
                if (ABS(i - m_FindWayRadius) + ABS(j - m_FindWayRadius) == m_FindWayRadius)
                {
                    GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(
                        m_GameBoardCell.Column + i - m_FindWayRadius,
                        m_GameBoardCell.Row + j - m_FindWayRadius);
                    // Null cells are skipped before the grow check.
                    if (cell != null && cell.IsHasPotentialGenerateGrowItem())
                    {
                        listCells.Add(cell);
                    }
                }
            }
        }
        return listCells;
    }

    private int ABS(int value)
    {
        return value > 0 ? value : -value;
    }

}
