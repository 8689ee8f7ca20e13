/*
 * Flies a charged combo item to a board cell and generates it there. If that cell can no longer
 * take the item on arrival, a coroutine searches outward for another cell and flies again, and
 * CallBack runs once more at the new target. Each retarget increments the new cell's locked
 * counter, and CallBack decrements the counter of the cell it arrives at. The search checks one
 * ring of Manhattan distance around the last target per frame until a ring yields a candidate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FlyingPieceGenerateComboItemCharged : FlyingPieceBase
{
    private GameBoardCell m_GameBoardCell;

    private Coroutine m_FindAnotherWayCoroutine;
    private bool m_NeedFindAnotherWay;

    private int m_FindWayRadius;

    public void Init(Transform startTransform, Transform finishTransform, float buttonWidth, GameBoardCell cell)
    {
        Init(startTransform, finishTransform, false);

        // Makes the sprite's world width, which is its pixel width over PIXEL_PER_UNIT, equal
        // buttonWidth. For example, a 200-pixel sprite at 100 per unit is 2 units wide, so a
        // 1-unit button gives a scale of 0.5.
        float scale = buttonWidth / (SpriteRenderer.sprite.rect.width / Match3Manager.PIXEL_PER_UNIT);
        Transform.localScale = new Vector3(scale, scale, scale);
        m_GameBoardCell = cell;
        SetFlyingStrategy(new FlyStrategyGenerateComboItemCharged());
        m_Strategy.Fly(this, CallBack);
        m_NeedFindAnotherWay = false;
    }

    protected override void CallBack()
    {
        // Released before the check, so the check sees the cell without this piece's lock.
        m_GameBoardCell.DecrementLockedCounter();

        if (m_GameBoardCell.IsHasPotentialGenerateChargedItem(false))
        {
            Match3Manager.Instance.GameBoard.GenerateComboItemCharged(m_GameBoardCell);
            DestroyFlyingPiece();
        }
        else
        {
            m_NeedFindAnotherWay = true;
            // The handle is stored so that a later search can stop it.
            m_FindAnotherWayCoroutine = StartCoroutine(FindAnotherWayCoroutine());
        }
    }

    public sealed override float GetFinishScale()
    {
        // Same formula as Init with CELL_SIZE in place of buttonWidth: the scale at which the
        // sprite is exactly one cell wide.
        return GameBoardCell.CELL_SIZE / (SpriteRenderer.sprite.rect.width / Match3Manager.PIXEL_PER_UNIT);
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
        // clear the handle of an earlier search.
        StopFindAnotherWayCoroutine();

        m_FindWayRadius = 1;

        // The flag is cleared once a target is found, so the loop exits after that frame's yield.
        while (m_NeedFindAnotherWay)
        {
            List<GameBoardCell> gameBoardCellsForGenerateChargedItemList = GetGameBoardCellsForGenerateChargedItemList();
            if (gameBoardCellsForGenerateChargedItemList.Count > 0)
            {
                // Random.Range with int bounds excludes the upper one, so any index 0..Count-1 can
                // be picked.
                m_GameBoardCell = gameBoardCellsForGenerateChargedItemList[Random.Range(0, gameBoardCellsForGenerateChargedItemList.Count)];

                // The new flight starts from wherever the piece is now.
                SetStartTransform(transform);
                SetFinishTransform(m_GameBoardCell.CellTransform);

                m_GameBoardCell.IncrementLockedCounter();

                SetFlyingStrategy(new FlyStrategyFindAnotherWayChargedItem());
                m_Strategy.Fly(this, CallBack);
                m_NeedFindAnotherWay = false;
            }
            // The radius grows by one per frame and wraps back to 1 after MAX_ROW, so if no cell
            // ever qualifies the search keeps cycling over rings 1..MAX_ROW.
            m_FindWayRadius = m_FindWayRadius + 1 > GameBoard.MAX_ROW ? 1 : m_FindWayRadius + 1;
            yield return null;
        }
    }

    private List<GameBoardCell> GetGameBoardCellsForGenerateChargedItemList()
    {
        List<GameBoardCell> listCells = new List<GameBoardCell>();
        // Scans a (2r+1)-wide square and keeps only the positions at exact Manhattan distance r
        // from its centre, the last target cell. For r = 1 these are (i,j) = (0,1), (1,0), (1,2)
        // and (2,1), the four direct neighbours.
        for (int i = 0; i <= m_FindWayRadius * 2; i++)
        {
            for (int j = 0; j <= m_FindWayRadius * 2; j++)
            {
                if (ABS(i - m_FindWayRadius) + ABS(j - m_FindWayRadius) == m_FindWayRadius)
                {
                    GameBoardCell cell = Match3Manager.Instance.GameBoard.GetCell(
                        m_GameBoardCell.Column + i - m_FindWayRadius,
                        m_GameBoardCell.Row + j - m_FindWayRadius);
                    // A null cell is skipped before its generation check.
                    if (cell != null && cell.IsHasPotentialGenerateChargedItem(false))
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
