/*
 * Flies a piece to a board cell and creates a combo item there on arrival; there is no
 * retargeting. In CallBack the trail is moved to the game pool and its lifetime shortened before
 * the piece is destroyed.
 */
using UnityEngine;

public class FlyingPieceGenerateComboItemFromMoves : FlyingPieceBase
{
    private GameBoardCell m_GameBoardCell;

    public void Init(Transform startTransform, Transform finishTransform, GameBoardCell cell)
    {
        base.Init(startTransform, finishTransform, false);
        m_GameBoardCell = cell;
        SetFlyingStrategy(new FlyStrategyGenerateComboItemFromMoves());
        m_Strategy.Fly(this, CallBack);

        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsGenerateComboItemFromMoves());
    }

    protected override void CallBack()
    {
        TrailRenderer trail = GetComponentInChildren<TrailRenderer>();
        if (trail != null)
        {
            // The trail is reparented off the piece before DestroyFlyingPiece, so it no longer
            // hangs under the piece.
            trail.transform.SetParent(Match3Manager.Instance.GamePoolTransform);
            // Lifetime cut to 80%; for example, 0.5 s becomes 0.4 s.
            trail.time = trail.time * 0.8f;
        }
        Match3Manager.Instance.GameBoard.CreateComboItemFromMoves(m_GameBoardCell);
        DestroyFlyingPiece();
    }
}
