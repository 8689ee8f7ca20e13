using DG.Tweening;
using UnityEngine;

/// <summary>
/// A trash item is thrown from the boss in a two-cell arc, growing to full size.
/// </summary>
public class FlyStrategyGenerateTrashItem : IFlyingPieceStrategy
{
	private readonly float FLY_SPEED = 15f;
	private readonly float HEIGHT_CURVE = 2 * GameBoardCell.CELL_SIZE;

	public void Fly(FlyingPieceBase flyingPiece, System.Action callBack)
	{
		Transform transform = flyingPiece.Transform;
		Vector3 finish = flyingPiece.GetFinishPosition();
		Vector3 end = new Vector3(finish.x, finish.y, transform.position.z);
		float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;
		transform.DOScale(flyingPiece.GetFinishScale(), flyTime);
		Vector3[] curvePoints = new Vector3[] { transform.localPosition, BezierPath.GetCurvePoint(transform.localPosition, end, HEIGHT_CURVE, 0.5f), end };
		transform.DOLocalPath(curvePoints, flyTime, DG.Tweening.PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InOutQuad).OnComplete(() => callBack.Invoke());
	}
}
