/*
 * Flies a trash item to a board cell and generates it there. If the cell can no longer accept it,
 * a coroutine searches outward for another cell and flies again. The cell is unlocked on every
 * arrival, and each retargeted cell is locked before its flight, so lock and unlock pair up per
 * flight. Rings of Manhattan distance are checked one per frame around the last target; the
 * candidates are shuffled and the first one is taken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingPieceGenerateTrashItem : FlyingPieceBase
{
    private GameBoardCell m_GameBoardCell;

    private Coroutine m_FindAnotherWayCoroutine;
    private bool m_NeedFindAnotherWay;

    private int m_FindWayRadius;

    public void Init(Transform startTransform, Transform finishTransform, GameBoardCell cell)
    {
        base.Init(startTransform, finishTransform, false);

        // The piece starts at a tenth of full size.
        float scale = 0.1f;
        Transform.localScale = new Vector3(scale, scale, scale);

        m_GameBoardCell = cell;
        SetFlyingStrategy(new FlyStrategyGenerateTrashItem());
        m_Strategy.Fly(this, CallBack);

        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsGenerateTrashItemTrailPrefab());
        m_NeedFindAnotherWay = false;
    }

    protected override void CallBack()
    {
        // Unlocked first, so the check sees the cell free of this piece's lock.
        m_GameBoardCell.UnLockCellByTrashItem();

        if (m_GameBoardCell.IsHasPotentialGenerateTrashItem())
        {
            Match3Manager.Instance.GameBoard.GenerateTrashItem(m_GameBoardCell);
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
        // This runs inside StartCoroutine before the new handle is stored, so only an earlier
        // search's handle can be stopped here.
        StopFindAnotherWayCoroutine();

        m_FindWayRadius = 1;

        while (m_NeedFindAnotherWay)
        {
            List<GameBoardCell> gameBoardCellsForTrashItemsList = GetGameBoardCellsForTrashItemsList();
            if (gameBoardCellsForTrashItemsList.Count > 0)
            {
                gameBoardCellsForTrashItemsList.Shuffle();
                // Shuffling makes element 0 a random candidate from this ring.
                m_GameBoardCell = gameBoardCellsForTrashItemsList[0];
                SetStartTransform(transform);
                SetFinishTransform(m_GameBoardCell.CellTransform);

                // Locked before the new flight; CallBack unlocks it on arrival.
                m_GameBoardCell.LockCellByTrashItem();

                SetFlyingStrategy(new FlyStrategyMoveTrashItem());
                m_Strategy.Fly(this, CallBack);
                m_NeedFindAnotherWay = false;
            }

            // The radius grows by one per frame and wraps to 1 after MAX_ROW, repeating the rings
            // while nothing qualifies.
            m_FindWayRadius = m_FindWayRadius + 1 > GameBoard.MAX_ROW ? 1 : m_FindWayRadius + 1;
            yield return null;
        }
    }

    private List<GameBoardCell> GetGameBoardCellsForTrashItemsList()
    {
        List<GameBoardCell> listCells = new List<GameBoardCell>();
        // Keeps the square positions whose Manhattan distance from the last target equals r. For r
        // = 1 these are the four direct neighbours; for r = 2 there are 8 positions.
        for (int i = 0; i <= m_FindWayRadius * 2; i++)
        {
            for (int j = 0; j <= m_FindWayRadius * 2; j++)
            {
                if (ABS(i - m_FindWayRadius) + ABS(j - m_FindWayRadius) == m_FindWayRadius)
                {
                    GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(
                        m_GameBoardCell.Column + i - m_FindWayRadius,
                        m_GameBoardCell.Row + j - m_FindWayRadius);
                    // Null cells are skipped before the trash check.
                    if (cell != null && cell.IsHasPotentialGenerateTrashItem())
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
