/*
 * Sends a flying piece off the board in one of four directions chosen from a z rotation, then
 * destroys it when the flight ends. Init moves the finish transform far along one axis with a
 * random sideways offset and keeps the start's z. It then hands both transforms to the base, sets
 * the out-of-field strategy, adds a trail and starts the flight.
 */
using UnityEngine;

public class FlyingPieceBlockUnmovableRotation : FlyingPieceBase
{
    /// <summary>
    /// Sideways scatter of the exit point, up to three cells either side of the axis.
    /// </summary>
    private readonly float RANDOM_RANGE_STEP = 3 * GameBoardCell.CELL_SIZE;
    /// <summary>
    /// Distance of the exit point from the local origin along the chosen axis, twenty cells.
    /// </summary>
    private readonly float MAX_DISTANCE_FOR_MOVE_OUT_OF_FIELD = 20 * GameBoardCell.CELL_SIZE;

    public void Init(Transform startTransform, Transform finishTransform, Vector3 rotation)
    {
        // The ranges share their edges, so the first matching branch wins. z = 45 or 135 goes to
        // negative x, z = 225 to negative y, z = 0 to positive y. Any value outside -45..225, such
        // as 270 or -90, falls through to positive x.
        if (rotation.z >= 45 && rotation.z <= 135)
        {
            finishTransform.transform.localPosition = new Vector3(
             -MAX_DISTANCE_FOR_MOVE_OUT_OF_FIELD,
             Random.Range(-RANDOM_RANGE_STEP, RANDOM_RANGE_STEP),
             startTransform.transform.position.z);
        }
        else if (rotation.z >= 135 && rotation.z <= 225)
        {
            finishTransform.transform.localPosition = new Vector3(
              Random.Range(-RANDOM_RANGE_STEP, RANDOM_RANGE_STEP),
             -MAX_DISTANCE_FOR_MOVE_OUT_OF_FIELD,
              startTransform.transform.position.z);

        }
        else if (rotation.z >= -45 && rotation.z <= 45)
        {
            finishTransform.transform.localPosition = new Vector3(
              Random.Range(-RANDOM_RANGE_STEP, RANDOM_RANGE_STEP),
              MAX_DISTANCE_FOR_MOVE_OUT_OF_FIELD,
              startTransform.transform.position.z);
        }
        else
        {
            finishTransform.transform.localPosition = new Vector3
                (MAX_DISTANCE_FOR_MOVE_OUT_OF_FIELD,
                 Random.Range(-RANDOM_RANGE_STEP, RANDOM_RANGE_STEP),
                 startTransform.transform.position.z);

        }

        // The finish position is written before base.Init, so the base receives the transform that
        // already holds the exit point.
        base.Init(startTransform, finishTransform, false);
        SetFlyingStrategy(new FlyStrategyBlockUnmovableRotationOutOfField());
        CreateTrail();
        m_Strategy.Fly(this, CallBack);
    }

    protected override void CallBack()
    {
        DestoyFlyingPiece();
    }

    private void DestoyFlyingPiece()
    {
        StopPlayEffects();
        DestroyFlyingPiece();
    }

    private void CreateTrail()
    {
        CreateTrail(Match3Manager.Instance.GamePieceInstance.GetTrailEffectsItemToUI());
    }
}
