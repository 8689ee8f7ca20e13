using UnityEngine;

/// <summary>
/// Carries the free attempts earned on the reward bar (its sprite shows X1 to X3) from the HUD
/// shell to the reward window, where they are added on landing.
/// </summary>
public class FlyingPieceAttemptOpenReward : FlyingPieceBase
{
	public void Init(Transform startTransform, RectTransform finishTransform, Sprite sprite)
	{
		Init(startTransform, finishTransform, true);
		SpriteRenderer.sprite = sprite;
		SetFlyingStrategy(new FlyStrategyAttemptOpenReward());
		CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsAttemptOpenReward());
		m_Strategy.Fly(this, CallBack);
	}

	protected override void CallBack()
	{
		Match3Manager.Instance.AttemptOpenRewardFree();
		StopPlayEffects();
		DestroyFlyingPiece();
	}
}
