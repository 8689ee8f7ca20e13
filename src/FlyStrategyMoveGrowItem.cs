using DG.Tweening;
using UnityEngine;

/// <summary>
/// After a missed landing the grow item slides straight to the new cell.
/// </summary>
public class FlyStrategyMoveGrowItem : IFlyingPieceStrategy
{
	private readonly float FLY_SPEED = 20f;

	public void Fly(FlyingPieceBase flyingPiece, System.Action callBack)
	{
		Transform transform = flyingPiece.Transform;
		Vector3 finish = flyingPiece.GetFinishPosition();
		float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;
		transform.DOScale(flyingPiece.GetFinishScale(), flyTime);
		transform.DOLocalMove(new Vector3(finish.x, finish.y, transform.position.z), flyTime).SetEase(Ease.InOutQuad).OnComplete(() => callBack.Invoke());
	}
}
