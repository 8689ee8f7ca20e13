/*
 * Flies an explosion piece to a board cell and kicks it there. If that cell is no longer a valid
 * place for the stored victory type, a coroutine picks another cell and flies again. Candidates
 * come from the board's list for the victory type, filtered to the current Manhattan ring around
 * the last target. If the board offers nothing for that type, the type drops to VICTORY_NONE for
 * the rest of this piece's life. Each retargeted cell is locked before its flight, and CallBack
 * unlocks it on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingPieceItemExplosionPiece : FlyingPieceBase
{
    private GameBoardCell m_GameBoardCell;

    private Coroutine m_FindAnotherWayCoroutine;
    private bool m_NeedFindAnotherWay;

    private int m_FindWayRadius;
    private VictoryType m_VictoryType;

    public void Init(Transform startTransform, Transform finishTransform, GameBoardCell cell, VictoryType victoryType)
    {
        Init(startTransform, finishTransform, false);

        // Kept so that the validity check and the later search use the same victory type.
        m_VictoryType = victoryType;
        m_GameBoardCell = cell;

        SetFlyingStrategy(new FlyStrategyItemExplosionPiece());
        m_Strategy.Fly(this, CallBack);

        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsItemExplosionPiecePrefab());
        m_NeedFindAnotherWay = false;
    }

    protected override void CallBack()
    {
        // Unlocked before the check, so the check sees the cell free of this piece's lock.
        m_GameBoardCell.UnLockCellByItemExplosionPiece();

        if (m_GameBoardCell.IsHasPotentialPlaceItemExplosionPiece(m_VictoryType))
        {
            Match3Manager.Instance.GameBoard.KickByItemExplosion(m_GameBoardCell);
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
        // This runs inside StartCoroutine before the new handle is stored, so only a handle from
        // an earlier search can be stopped here.
        StopFindAnotherWayCoroutine();

        m_FindWayRadius = 1;

        while (m_NeedFindAnotherWay)
        {
            // The board-wide candidate list is fetched again each frame, so cells that become
            // valid or invalid while the search runs are taken into account.
            List<GameBoardCell> gameBoardCellsList = Match3Manager.Instance.GameBoard.GetGameBoardCellsForPotentialPlaceItemExplosionByVictoryType(m_VictoryType);

            // A null or empty list for the current type falls back to VICTORY_NONE. The field is
            // overwritten, so later checks in CallBack also use VICTORY_NONE.
            if (gameBoardCellsList == null || gameBoardCellsList.Count == 0)
            {
                m_VictoryType = VictoryType.VICTORY_NONE;
                gameBoardCellsList = Match3Manager.Instance.GameBoard.GetGameBoardCellsForPotentialPlaceItemExplosionByVictoryType(m_VictoryType);
            }

            // Narrows the candidates to those on the current ring; if the list is empty, the ring
            // advances and the search retries next frame.
            List<GameBoardCell> gameBoardCellsListInRadius = GetGameBoardCellsForCurrentRadius(gameBoardCellsList);

            if (gameBoardCellsListInRadius.Count > 0)
            {
                // Shuffling makes element 0 a random candidate from this ring.
                gameBoardCellsListInRadius.Shuffle();
                m_GameBoardCell = gameBoardCellsListInRadius[0];
                SetStartTransform(transform);
                SetFinishTransform(m_GameBoardCell.CellTransform);

                // Locked for the new flight; CallBack unlocks it on arrival.
                m_GameBoardCell.LockCellByItemExplosionPiece();

                SetFlyingStrategy(new FlyStrategyMoveItemExplosionPiece());
                m_Strategy.Fly(this, CallBack);
                m_NeedFindAnotherWay = false;
            }

            // The radius grows by one per frame and wraps to 1 after MAX_ROW, so the search cycles
            // while no ring holds a candidate.
            m_FindWayRadius = m_FindWayRadius + 1 > GameBoard.MAX_ROW ? 1 : m_FindWayRadius + 1;
            yield return null;
        }
    }

    private List<GameBoardCell> GetGameBoardCellsForCurrentRadius(List<GameBoardCell> allCellsList)
    {
        List<GameBoardCell> listCells = new List<GameBoardCell>();
        // Walks the positions at exact Manhattan distance r from the last target and keeps the
        // cells that are also in allCellsList. For r = 1 that is at most the four direct
        // neighbours.
        for (int i = 0; i <= m_FindWayRadius * 2; i++)
        {
            for (int j = 0; j <= m_FindWayRadius * 2; j++)
            {
                if (ABS(i - m_FindWayRadius) + ABS(j - m_FindWayRadius) == m_FindWayRadius)
                {
                    GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(
                        m_GameBoardCell.Column + i - m_FindWayRadius,
                        m_GameBoardCell.Row + j - m_FindWayRadius);
                    // Contains is a linear scan of allCellsList for each ring position.
                    if (cell != null && allCellsList.Contains(cell))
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
