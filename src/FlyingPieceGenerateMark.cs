/*
 * Flies a mark to a board cell and generates it there, with a looping fly sound that runs from
 * Init until the first arrival. If the cell can no longer take the mark, a coroutine searches
 * outward one Manhattan ring per frame and flies again, and CallBack handles the new arrival.
 * Unlike similar pieces, this one takes no cell lock.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlyingPieceGenerateMark : FlyingPieceBase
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
        SetFlyingStrategy(new FlyStrategyGenerateMark());
        m_Strategy.Fly(this, CallBack);
        
        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsGenerateMarkTrailPrefab());
        m_NeedFindAnotherWay = false;

        // Started once here; CallBack stops it on each arrival, and a retargeted flight does not
        // start it again.
        WrapperMatch3Sound.Instance.PlayLoopSound_GoalFly();
    }

    protected override void CallBack()
    {
        // Stopped before the branch, so the sound ends on both outcomes.
        WrapperMatch3Sound.Instance.StopPlayLoopSound_GoalFly();

        if (m_GameBoardCell.IsHasPotentialGenerateMark())
        {
            Match3Manager.Instance.GameBoard.GenerateMark(m_GameBoardCell);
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
            List<GameBoardCell> gameBoardCellsForGenerateMarkList = GetGameBoardCellsForGenerateMarkList();
            if (gameBoardCellsForGenerateMarkList.Count > 0)
            {
                // Random pick among the candidates on this ring; the int Random.Range excludes
                // Count.
                m_GameBoardCell = gameBoardCellsForGenerateMarkList[Random.Range(0, gameBoardCellsForGenerateMarkList.Count)];

                // The next flight starts from the current position of the piece.
                SetStartTransform(transform);

                SetFinishTransform(m_GameBoardCell.CellTransform);
                
                SetFlyingStrategy(new FlyStrategyMoveMark());
                m_Strategy.Fly(this, CallBack);
                m_NeedFindAnotherWay = false;
            }
            // The radius grows each frame and wraps to 1 after MAX_ROW, so an unsuccessful search
            // keeps cycling.
            m_FindWayRadius = m_FindWayRadius + 1 > GameBoard.MAX_ROW ? 1 : m_FindWayRadius + 1;
            yield return null;
        }

    }

    private List<GameBoardCell> GetGameBoardCellsForGenerateMarkList()
    {
        List<GameBoardCell> listCells = new List<GameBoardCell>();
        // Keeps the square positions at exact Manhattan distance r from the last target. For r = 1
        // these are the four direct neighbours.
        for (int i = 0; i <= m_FindWayRadius * 2; i++)
        {
            for (int j = 0; j <= m_FindWayRadius * 2; j++)
            {
                if (ABS(i - m_FindWayRadius) + ABS(j - m_FindWayRadius) == m_FindWayRadius)
                {
                    GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(
                        m_GameBoardCell.Column + i - m_FindWayRadius,
                        m_GameBoardCell.Row + j - m_FindWayRadius);
                    // Null cells are skipped before the mark check.
                    if (cell != null && cell.IsHasPotentialGenerateMark())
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
