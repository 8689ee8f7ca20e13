/*
 * Flight paths for pieces moving toward a target, each class implementing IFlyingPieceStrategy.Fly
 * with a FlyingPieceBase and a completion action. Each Fly caches the piece's Transform and reads
 * its finish position. All but FlyStrategyFindAnotherWayChargedItem then build a waypoint list
 * that DOTween's DOLocalPath follows as a Catmull-Rom curve from the current position. The action
 * is invoked from that tween's OnComplete. Most derive duration from GetDistanceToFinish divided
 * by a speed, while the two rotation strategies use a fixed time; the classes differ mainly in
 * waypoints, easing and whether they also tween scale toward GetFinishScale.
 */
using DG.Tweening;
using UnityEngine;

public class FlyStrategyAttemptOpenReward : IFlyingPieceStrategy {
    private Transform m_Transform;
    /// <summary>
    /// Units per second; e.g. a distance of 10 gives a flyTime of 0.4 s, and a zero distance gives
    /// a zero-length tween.
    /// </summary>
    private readonly float FLY_SPEED = 25f;
    /// <summary>
    /// Passed to BezierPath.GetCurvePoint for the middle waypoint; half a cell here, a full cell in
    /// FlyStrategyGenerateComboItemCharged and minus two cells in FlyStrategyEnergy.
    /// </summary>
    private readonly float HEIGHT_CURVE = 0.5f * GameBoardCell.CELL_SIZE;

    public FlyStrategyAttemptOpenReward() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;
        // Scale and path share flyTime, so the piece reaches its final size as it arrives.
        m_Transform.DOScale(flyingPiece.GetFinishScale(), flyTime);

        // Three waypoints: the current position, a midpoint from BezierPath at 0.5, and the
        // finish; every z comes from the current world z so the piece keeps its depth.
        Vector3[] curvePoints = new Vector3[3] {
            new Vector3(m_Transform.position.x, m_Transform.position.y, m_Transform.position.z),
            BezierPath.GetCurvePoint(m_Transform.localPosition, new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z), HEIGHT_CURVE, 0.5f),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z)
        };

        // PathMode.Ignore leaves rotation untouched while InOutQuad eases the start and end of the
        // whole path.
        m_Transform.DOLocalPath(curvePoints, flyTime, DG.Tweening.PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InOutQuad).OnComplete(() => {
            callBack.Invoke();
        });
    }
}

public class FlyStrategyBlockCage : IFlyingPieceStrategy {
    private Transform m_Transform;
    /// <summary>
    /// 15 units per second, slower than the 20 or 25 used by the curved strategies.
    /// </summary>
    private readonly float FLY_SPEED = 15f;
    private readonly float OFFSET_X = -GameBoardCell.CELL_SIZE;
    private readonly float OFFSET_Y = -GameBoardCell.CELL_SIZE;
    /// <summary>
    /// Forced onto the piece before the grow tween, so every cage flight begins at 0.45 scale
    /// whatever size the piece had on the board.
    /// </summary>
    private Vector3 START_SCALE = new Vector3(0.45f, 0.45f, 0.45f);
    private System.Action m_CallBack;

    public FlyStrategyBlockCage() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;

        m_Transform.localScale = START_SCALE;
        // InQuint keeps the piece small for most of the flight and grows it sharply near the end.
        m_Transform.DOScale(flyingPiece.GetFinishScale(), flyTime).SetEase(Ease.InQuint);

        // First waypoint is one cell left and one cell down from the start, giving a small dip
        // before the path turns toward the finish.
        Vector3[] curvePoints = new Vector3[] {
            new Vector3(m_Transform.position.x + OFFSET_X, m_Transform.position.y + OFFSET_Y, m_Transform.position.z),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z)
        };

        m_Transform.DOLocalPath(curvePoints, flyTime, DG.Tweening.PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InOutQuad).OnComplete(() => {
            callBack.Invoke();
        });
    }
}

/// <summary>
/// Same path, speed and scale tween as FlyStrategyBlockGrowColor and FlyStrategyCoverTraveler: a
/// one-cell down-left dip, then the finish.
/// </summary>
public class FlyStrategyBlockColorChange : IFlyingPieceStrategy {

    private Transform m_Transform;
    private readonly float FLY_SPEED = 15f;
    private readonly float OFFSET_X = -GameBoardCell.CELL_SIZE;
    private readonly float OFFSET_Y = -GameBoardCell.CELL_SIZE;

    public FlyStrategyBlockColorChange() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;
        m_Transform.DOScale(flyingPiece.GetFinishScale(), flyTime);

        Vector3[] curvePoints = new Vector3[] {
            new Vector3(m_Transform.position.x + OFFSET_X, m_Transform.position.y + OFFSET_Y, m_Transform.position.z),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z)
        };

        m_Transform.DOLocalPath(curvePoints, flyTime, DG.Tweening.PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InOutQuad).OnComplete(() => {
            callBack.Invoke();
        });
    }
}

/// <summary>
/// Unlike FlyStrategyBlockCage, the grow tween starts from whatever scale the piece already has.
/// </summary>
public class FlyStrategyBlockGrowColor : IFlyingPieceStrategy {

    private Transform m_Transform;
    private readonly float FLY_SPEED = 15f;
    private readonly float OFFSET_X = -GameBoardCell.CELL_SIZE;
    private readonly float OFFSET_Y = -GameBoardCell.CELL_SIZE;

    public FlyStrategyBlockGrowColor() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;
        m_Transform.DOScale(flyingPiece.GetFinishScale(), flyTime);

        Vector3[] curvePoints = new Vector3[] {
            new Vector3(m_Transform.position.x + OFFSET_X, m_Transform.position.y + OFFSET_Y, m_Transform.position.z),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z)
        };

        m_Transform.DOLocalPath(curvePoints, flyTime, DG.Tweening.PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InOutQuad).OnComplete(() => {
            callBack.Invoke();
        });
    }
}

public class FlyStrategyBlockUnmovableRotation : IFlyingPieceStrategy {
    private Transform m_Transform;
    /// <summary>
    /// Fixed duration, so this flight takes 1.5 s however far away the finish is.
    /// </summary>
    private readonly float MOVE_TIME = 1.5f;

    public FlyStrategyBlockUnmovableRotation() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        // Raised by 5 so the flying piece sorts above sprites that shared its old order; this
        // method never lowers it again.
        flyingPiece.SpriteRenderer.sortingOrder += 5;
        // Reset to 1 so the scale tween below always starts from full size.
        m_Transform.localScale = Vector3.one;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        Vector3 pos0 = m_Transform.position;
        Vector3 pos1;
        Vector3 pos2;
        // Unity reports eulerAngles.z in 0–360, so z from 0 to 45 reaches the third branch and
        // anything above 225 the last; z of exactly 135 takes this first branch. Each branch sets
        // two launch waypoints relative to the start; e.g. z 90 goes 0.6 cells left and 0.5 down,
        // then to 2 cells left.
        if ((m_Transform.eulerAngles.z >= 45f && m_Transform.eulerAngles.z <= 135f)) {
            pos1 = new Vector3(pos0.x - GameBoardCell.CELL_SIZE * 0.6f, pos0.y - GameBoardCell.CELL_SIZE * 0.5f, pos0.z);
            pos2 = new Vector3(pos0.x - GameBoardCell.CELL_SIZE * 2, pos0.y, pos0.z);
        } else if ((m_Transform.eulerAngles.z >= 135f && m_Transform.eulerAngles.z <= 225f)) {
            pos1 = new Vector3(pos0.x - GameBoardCell.CELL_SIZE * 0.2f, pos0.y - GameBoardCell.CELL_SIZE * 1.2f, pos0.z);
            pos2 = new Vector3(pos0.x - GameBoardCell.CELL_SIZE * 2, pos0.y, pos0.z);
        } else if (m_Transform.eulerAngles.z >= -45f && m_Transform.eulerAngles.z <= 45f) {
            pos1 = new Vector3(pos0.x - GameBoardCell.CELL_SIZE * 0.2f, pos0.y + GameBoardCell.CELL_SIZE * 1.1f, pos0.z);
            pos2 = new Vector3(pos0.x - GameBoardCell.CELL_SIZE * 2, pos0.y, pos0.z);
        } else {
            pos1 = new Vector3(pos0.x + GameBoardCell.CELL_SIZE * 1.3f, pos0.y + GameBoardCell.CELL_SIZE, pos0.z);
            pos2 = new Vector3(pos0.x - GameBoardCell.CELL_SIZE * 0.5f, pos0.y + GameBoardCell.CELL_SIZE * 2, pos0.z);
        }

        // After the two launch points the path swings to 0.9 cells right and 3 cells below the
        // finish, rises to 0.7 cells below it and ends on it, so the piece arrives from
        // underneath.
        Vector3[] curvePoints = new Vector3[5] {
            pos1,
            pos2,
            new Vector3(finishLocalPosition.x + GameBoardCell.CELL_SIZE * 0.9f, finishLocalPosition.y - GameBoardCell.CELL_SIZE * 3f, m_Transform.position.z),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y - GameBoardCell.CELL_SIZE * 0.7f, m_Transform.position.z),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z)
        };

        m_Transform.DOScale(flyingPiece.GetFinishScale(), MOVE_TIME);

        // TopDown2D with SetLookAt(0) turns the piece to face along the path; 10 is the path's
        // sampling resolution.
        m_Transform.DOLocalPath(curvePoints, MOVE_TIME, DG.Tweening.PathType.CatmullRom, PathMode.TopDown2D, 10).SetEase(Ease.InOutQuad).SetLookAt(0).OnComplete(() => {
            // Rotation is zeroed before the callback so the piece lands upright.
            m_Transform.eulerAngles = Vector3.zero;
            callBack.Invoke();
        }).OnUpdate(() => {
            // Subtracts 90 degrees from z on every update while SetLookAt is also steering the
            // rotation.
            m_Transform.eulerAngles = new Vector3(m_Transform.eulerAngles.x, m_Transform.eulerAngles.y, m_Transform.eulerAngles.z - 90);
        });
    }
}

public class FlyStrategyBlockUnmovableRotationOutOfField : IFlyingPieceStrategy {
    private Transform m_Transform;
    /// <summary>
    /// Spread over 5.5 s at linear ease, so the piece drifts at a steady pace instead of
    /// accelerating.
    /// </summary>
    private readonly float MOVE_TIME = 5.5f;
    /// <summary>
    /// Jitter limit: each waypoint is shifted by a random amount within ±3 cells on the axis it is
    /// not travelling along.
    /// </summary>
    private readonly float STEP = 3 * GameBoardCell.CELL_SIZE;
    private readonly int POINT_COUNT = 7;

    public FlyStrategyBlockUnmovableRotationOutOfField() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        m_Transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        Vector3 pos0 = m_Transform.position;
        Direction dir = Direction.None;
        // z in 135–225 or 0–45 travels vertically, anything else horizontally. The second
        // assignment in each branch replaces the first, so dir ends as Up or Right, and only the
        // vertical-versus-horizontal split is read below.
        if ((m_Transform.eulerAngles.z >= 135f && m_Transform.eulerAngles.z <= 225f) ||
            (m_Transform.eulerAngles.z >= -45f && m_Transform.eulerAngles.z <= 45f)) {
            dir = Direction.Down;
            dir = Direction.Up;
        } else {
            dir = Direction.Left;
            dir = Direction.Right;
        }

        Vector3[] curvePoints = new Vector3[POINT_COUNT];
        // Point i sits (i+1)/7 of the way from start to finish on the travel axis; e.g. start y 0
        // and finish y 14 give y 2, 4, up to 14. The last point therefore matches the finish on
        // that axis but keeps its random offset on the other.
        for (int i = 0; i < POINT_COUNT; i++) {
            if (dir == Direction.Down || dir == Direction.Up) {
                curvePoints[i] = new Vector3(pos0.x + UnityEngine.Random.RandomRange(-STEP, STEP),
                                            pos0.y + (finishLocalPosition.y - pos0.y) * (i + 1f) / POINT_COUNT,
                                            pos0.z);
            } else {
                curvePoints[i] = new Vector3(pos0.x + (finishLocalPosition.x - pos0.x) * (i + 1f) / POINT_COUNT,
                                            pos0.y + UnityEngine.Random.RandomRange(-STEP, STEP),
                                            pos0.z);
            }
        }

        // Same rotate-then-reset handling as FlyStrategyBlockUnmovableRotation, but with no scale
        // tween.
        m_Transform.DOLocalPath(curvePoints, MOVE_TIME, DG.Tweening.PathType.CatmullRom, PathMode.TopDown2D, 10).SetEase(Ease.Linear).SetLookAt(0).OnComplete(() => {
            m_Transform.eulerAngles = Vector3.zero;
            callBack.Invoke();
        }).OnUpdate(() => {
            m_Transform.eulerAngles = new Vector3(m_Transform.eulerAngles.x, m_Transform.eulerAngles.y, m_Transform.eulerAngles.z - 90);
        });
    }
}

public class FlyStrategyCoverTraveler : IFlyingPieceStrategy {

    private Transform m_Transform;
    private readonly float FLY_SPEED = 15f;
    private readonly float OFFSET_X = -GameBoardCell.CELL_SIZE;
    private readonly float OFFSET_Y = -GameBoardCell.CELL_SIZE;

    public FlyStrategyCoverTraveler() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;
        m_Transform.DOScale(flyingPiece.GetFinishScale(), flyTime);

        Vector3[] curvePoints = new Vector3[] {
            new Vector3(m_Transform.position.x + OFFSET_X, m_Transform.position.y + OFFSET_Y, m_Transform.position.z),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z)
        };

        m_Transform.DOLocalPath(curvePoints, flyTime, DG.Tweening.PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InOutQuad).OnComplete(() => {
            callBack.Invoke();
        });
    }
}

public class FlyStrategyEnergy : IFlyingPieceStrategy {
    private Transform m_Transform;
    private readonly float FLY_SPEED = 20f;
    /// <summary>
    /// The only negative height among these strategies; the middle waypoint still comes from
    /// BezierPath.GetCurvePoint as in FlyStrategyAttemptOpenReward.
    /// </summary>
    private readonly float HEIGHT_CURVE = -2 * GameBoardCell.CELL_SIZE;

    public FlyStrategyEnergy() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;
        m_Transform.DOScale(flyingPiece.GetFinishScale(), flyTime);

        Vector3[] curvePoints = new Vector3[3] {
            new Vector3(m_Transform.position.x, m_Transform.position.y, m_Transform.position.z),
            BezierPath.GetCurvePoint(m_Transform.localPosition, new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z), HEIGHT_CURVE, 0.5f),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z)
        };

        m_Transform.DOLocalPath(curvePoints, flyTime, DG.Tweening.PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InOutQuad).OnComplete(() => {
            callBack.Invoke();
        });
    }
}

public class FlyStrategyExtraMoveToUI : IFlyingPieceStrategy {
    private Transform m_Transform;
    private readonly float FLY_SPEED = 15f;
    private readonly float OFFSET_X = -GameBoardCell.CELL_SIZE;
    private readonly float OFFSET_Y = -GameBoardCell.CELL_SIZE;

    public FlyStrategyExtraMoveToUI() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;

        // No scale tween here, so the piece keeps its size along the same one-cell down-left dip
        // used by the block strategies.
        Vector3[] curvePoints = new Vector3[] {
            new Vector3(m_Transform.position.x + OFFSET_X, m_Transform.position.y + OFFSET_Y, m_Transform.position.z),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z)
        };

        m_Transform.DOLocalPath(curvePoints, flyTime, DG.Tweening.PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InOutQuad).OnComplete(() => {
            callBack.Invoke();
        });
    }
}

public class FlyStrategyFindAnotherWayChargedItem : IFlyingPieceStrategy {
    private Transform m_Transform;
    private readonly float FLY_SPEED = 20f;

    public FlyStrategyFindAnotherWayChargedItem() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;

        // A straight DOLocalMove with no waypoints, no scale change and no explicit ease; the
        // target keeps the current world z.
        m_Transform.DOLocalMove(new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z), flyTime).OnComplete(() => {
            callBack.Invoke();
        });
    }
}

public class FlyStrategyGenerateComboItemCharged : IFlyingPieceStrategy {
    private Transform m_Transform;
    private readonly float FLY_SPEED = 20f;
    /// <summary>
    /// One full cell, twice the height used by FlyStrategyAttemptOpenReward.
    /// </summary>
    private readonly float HEIGHT_CURVE = GameBoardCell.CELL_SIZE;

    public FlyStrategyGenerateComboItemCharged() {
    }

    public void Fly(FlyingPieceBase flyingPiece, System.Action callBack) {
        m_Transform = flyingPiece.Transform;
        Vector3 finishLocalPosition = flyingPiece.GetFinishPosition();
        float flyTime = flyingPiece.GetDistanceToFinish() / FLY_SPEED;
        m_Transform.DOScale(flyingPiece.GetFinishScale(), flyTime);

        Vector3[] curvePoints = new Vector3[3] {
            new Vector3(m_Transform.position.x, m_Transform.position.y, m_Transform.position.z),
            BezierPath.GetCurvePoint(m_Transform.localPosition, new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z), HEIGHT_CURVE, 0.5f),
            new Vector3(finishLocalPosition.x, finishLocalPosition.y, m_Transform.position.z)
        };

        m_Transform.DOLocalPath(curvePoints, flyTime, DG.Tweening.PathType.CatmullRom, PathMode.Ignore).SetEase(Ease.InOutQuad).OnComplete(() => {
            callBack.Invoke();
        });
    }
}
