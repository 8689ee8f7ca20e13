using DG.Tweening;
using UnityEngine;

/// <summary>
/// An item arcs to the boss panel, which takes one life off the boss on landing.
/// </summary>
public class FlyStrategyToBlockBigBossUI : IFlyingPieceStrategy
{
	private readonly float FLY_SPEED = 15f;
	private readonly float HEIGHT_CURVE = -GameBoardCell.CELL_SIZE;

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
