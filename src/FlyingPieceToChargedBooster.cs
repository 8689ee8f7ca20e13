/*
 * Flies a piece to the charged booster UI and, on arrival, adds the stored fill value to the
 * board's booster counter before destroying the piece.
 */
using UnityEngine;

public class FlyingPieceToChargedBooster : FlyingPieceBase
{
    /// <summary>
    /// Amount passed to ChangeChargedBoosterFillCounter on arrival.
    /// </summary>
    private float m_FillValue;
    public void Init(Transform startTransform, RectTransform finishTransform, float fillValue)
    {
        base.Init(startTransform, finishTransform, true);
        m_FillValue = fillValue;

        SetFlyingStrategy(new FlyStrategyToChargedBooster());
        m_Strategy.Fly(this, CallBack);

        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsToChargedBooster());
    }

    protected override void CallBack()
    {
        Match3Manager.Instance.GameBoard.ChangeChargedBoosterFillCounter(m_FillValue);
        DestroyFlyingPiece();
    }
}
