/*
 * Flies a piece to the reward progress UI, reusing the charged booster trail, and advances the
 * board's reward progress on arrival before destroying the piece.
 */
using UnityEngine;

public class FlyingPieceToRewardProgress : FlyingPieceBase
{
    public void Init(Transform startTransform, RectTransform finishTransform)
    {
        base.Init(startTransform, finishTransform, true);

        SetFlyingStrategy(new FlyStrategyToRewardProgress());
        m_Strategy.Fly(this, CallBack);

        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsToChargedBooster());
    }

    protected override void CallBack()
    {
        Match3Manager.Instance.GameBoard.ChangeRewardProgress();
        DestroyFlyingPiece();
    }
}
