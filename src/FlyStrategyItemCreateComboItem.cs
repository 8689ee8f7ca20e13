using DG.Tweening;
using UnityEngine;

/// <summary>
/// An item of a match slides straight into the cell where the combo item is made.
/// </summary>
public class FlyStrategyItemCreateComboItem : IFlyingPieceStrategy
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
