using DG.Tweening;
using UnityEngine;

/// <summary>
/// A collected goal piece arcs one cell high to its goal in the HUD, 15 units a second.
/// </summary>
public class FlyStrategyItem : IFlyingPieceStrategy
{
	private readonly float FLY_SPEED = 15f;
	private readonly float HEIGHT_CURVE = GameBoardCell.CELL_SIZE;

	public FlyStrategyItem()
	{
	}

	/// <summary>The other pieces that arc to their target fly the same way at their own speed and height.</summary>
	protected FlyStrategyItem(float flySpeed, float heightCurve)
	{
		FLY_SPEED = flySpeed;
		HEIGHT_CURVE = heightCurve;
	}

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
