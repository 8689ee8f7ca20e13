/*
 * Pans and pinch-zooms a perspective camera inside a rectangle derived from a border mesh, with
 * drag inertia and snap-back. Drag callbacks move the camera directly and clamp it; a released
 * drag starts a speed-based tween that is rebuilt every frame with falling speed until it runs out
 * or nears a limit, then MoveToBorder snaps it back. Update turns two-finger pinches into
 * field-of-view tweens and recomputes the pan limits, which depend on the current field of view. A
 * static list of lock entries, shared by all instances, lets other code suspend camera control;
 * IsControlled and its two stricter siblings are read before any automatic movement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class MoveCamera : MonoBehaviour, IMoveCamStatable
{
    /// <summary>
    /// Assigned in the inspector; Awake reads it before anything else, so it must be set before the
    /// object wakes.
    /// </summary>
    [SerializeField]
    public Camera cam;

    /// <summary>
    /// Static copy of cam so the static SetCameraStateControl can kill camera tweens; it is null
    /// before Awake and after OnDestroy.
    /// </summary>
    private static Camera _cam;

    /// <summary>
    /// Not read by any code here; zoom steps use fixed values in Update.
    /// </summary>
    [SerializeField]
    private float zoomSpeed = 0.1f;
    /// <summary>
    /// Smallest field of view that pinch-in may start from; Update pushes the view back to this
    /// plus one degree when it drops near it.
    /// </summary>
    [SerializeField]
    private float minSizeZoom;
    /// <summary>
    /// Input to the starting field-of-view formula in Awake, divided by the camera aspect.
    /// </summary>
    [SerializeField]
    private float d = 31f;
    /// <summary>
    /// Overscroll margin allowed beyond the computed clamp limits while dragging; Check treats
    /// reaching one unit inside this margin as hitting the wall.
    /// </summary>
    [SerializeField]
    private Vector2 addLimitsOfTheScreen;
    /// <summary>
    /// Its world bounds size and position set the pannable area used by GetCelampvalues.
    /// </summary>
    [SerializeField]
    private MeshCollider BordersCamera;

    private Vector3 posCamera;
    /// <summary>
    /// Half-range of allowed horizontal travel (x) and upward travel above the start height (y),
    /// recomputed by GetCelampvalues.
    /// </summary>
    private Vector2 clampValues;

    /// <summary>
    /// Far-plane corners written by ClipPlane in the order lower right, lower left, upper right,
    /// upper left.
    /// </summary>
    public List<Vector3> path = new List<Vector3>();

    /// <summary>
    /// One state object per input mode, built in Awake; currentState points at one of them and
    /// decides what SetNextState and OnMoveCamUpdate do.
    /// </summary>
    private IMoveCamState nonActiveState;
    private IMoveCamState firstDragState;
    private IMoveCamState normalDragState;
    private IMoveCamState zoomModState;
    private IMoveCamState currentState;

    private float startFieldOfView;
    private Vector3 startPositionCamera;
    /// <summary>
    /// Far-away target of the inertia tween, fixed when the drag ends.
    /// </summary>
    private Vector3 m_endPointMovementCamera;
    private Tween fieldOfViewTween;
    /// <summary>
    /// Used both as the inertia tween's speed and as its remaining budget: CheckDoTweenUpdate
    /// lowers it each frame and MoveToBorder sets it to -1 to stop the loop.
    /// </summary>
    private float speedMovementCamera;
    /// <summary>
    /// Downward travel allowed below the start height; always copied from clampValues.y, so
    /// vertical limits are symmetric.
    /// </summary>
    private float bottomY;

    public Vector3 upperLeft;
    public Vector3 upperRight;
    public Vector3 lowerLeft;
    public Vector3 lowerRight;

    /// <summary>
    /// Saved in Awake and used as the target of the return-to-start methods.
    /// </summary>
    private static Vector3 m_CameraStartPosition;
    private static float m_CameraStartfieldOfView;
    public static Vector3 m_CameraSatrtRotation;
    public static MoveCamera m_moveCamera;
    public bool zoomTrue;

    private void Awake()
    {
        m_moveCamera = this;
        nonActiveState = new NonActiveMoveCamState(this);
        firstDragState = new FirstDragMoveCamState(this);
        normalDragState = new NormalDragMoveCamState(this);
        zoomModState = new ZoomModMoveCamState(this);
        SetNonActiveState();

        startPositionCamera = new Vector3(cam.transform.position.x, cam.transform.position.y, cam.transform.position.z);

        // Sets the starting field of view from d and the aspect; with d 31 and aspect 1.5, the
        // atan argument is about 0.1515, giving roughly 17.2 degrees.
        cam.fieldOfView = 2f * Mathf.Atan(d / cam.aspect * .5f / 68.2f) * Mathf.Rad2Deg;
        startFieldOfView = cam.fieldOfView;
        // Corners and clamp limits must be computed in this order, because GetCelampvalues casts
        // toward upperLeft set by ClipPlane.
        ClipPlane(startPositionCamera);
        RaycastHit hit;
        Physics.Linecast(startPositionCamera, upperLeft, out hit);
        GetCelampvalues(Vector2.zero);
        m_CameraStartfieldOfView = cam.fieldOfView;
        // Starting slightly above startFieldOfView puts the view inside Update's upper correction
        // band, so the first uncontrolled Update eases it down to startFieldOfView minus one.
        cam.fieldOfView += 0.3f;
        m_CameraStartPosition = cam.transform.position;
        m_CameraSatrtRotation = cam.transform.rotation.eulerAngles;
        _cam = cam;
    }

    private void OnDestroy()
    {
        m_moveCamera = null;
        _cam = null;
    }

    /// <summary>
    /// Waits the given time, then calls the callback; its bool result is discarded.
    /// </summary>
    private IEnumerator DelayStart(Func<bool> onFinishMove, float timeDelay)
    {
        yield return new WaitForSeconds(timeDelay);
        onFinishMove?.Invoke();
    }

    private void OnEnable()
    {
        // Replaces the static lock list, dropping every lock held by any code when this component
        // is enabled.
        cameraStateControlOrderList = new List<CameraStateControlOrder>();
    }

    public void SetActiveCameraMove(bool setActive)
    {
        // Turns the sibling CameraMovePositionDetector component on or off.
        this.gameObject.GetComponent<CameraMovePositionDetector>().enabled = setActive;
    }

    /// <summary>
    /// Returns to the start view in two stages: the field of view is tweened at 10 degrees per
    /// second, then the position goes to the origin at 1.5 units per second, and the callback runs
    /// 0.5 seconds after that. Each stage holds an isControlled lock, so Update and the inertia
    /// loop stand still meanwhile; DOTween fires OnKill on completion as well as on an early kill,
    /// which releases the lock in both cases.
    /// </summary>
    public void MoveCameraStartPosition(Camera camera, float speed, Func<bool> onFinishMove)
    {
        camera.transform.DOKill();
        camera.DOKill();
        // Taking the lock also kills every tween on the static camera's transform.
        SetCameraStateControl(ControlMark.MoveCamera_DOFieldOfView, CameraStateMark.isControlled, false);
        camera.DOFieldOfView(m_CameraStartfieldOfView, 10f).SetSpeedBased(true).OnComplete(() =>
        {
            SetCameraStateControl(ControlMark.MoveCamera_DOMove, CameraStateMark.isControlled, false);
            camera.transform.DOMove(Vector3.zero, 1.5f).SetSpeedBased(true).OnComplete(() =>
            {
                StartCoroutine(DelayStart(onFinishMove, 0.5f));
            }).OnKill(() =>
            {
                SetCameraStateControl(ControlMark.MoveCamera_DOMove, CameraStateMark.isControlled, true);
            });
        }).OnKill(() =>
        {
            SetCameraStateControl(ControlMark.MoveCamera_DOFieldOfView, CameraStateMark.isControlled, true);
        });
        // Starts moving toward the origin at once alongside the field-of-view tween; the DOMove
        // lock taken when that tween completes kills this one and starts its replacement.
        camera.transform.DOMove(Vector3.zero, 1.5f).SetSpeedBased(true);
    }

    /// <summary>
    /// Same two-stage return as above with no completion callback.
    /// </summary>
    public void MoveCameraStartPosition()
    {
        cam.transform.DOKill();
        cam.DOKill();
        SetCameraStateControl(ControlMark.MoveCamera_DOFieldOfView, CameraStateMark.isControlled, false);
        cam.DOFieldOfView(m_CameraStartfieldOfView, 10f).SetSpeedBased(true).OnComplete(() =>
        {
            SetCameraStateControl(ControlMark.MoveCamera_DOMove, CameraStateMark.isControlled, false);
            cam.transform.DOMove(Vector3.zero, 1.5f).SetSpeedBased(true).OnComplete(() =>
            {

            }).OnKill(() =>
            {
                SetCameraStateControl(ControlMark.MoveCamera_DOMove, CameraStateMark.isControlled, true);
            });
        }).OnKill(() =>
        {
            SetCameraStateControl(ControlMark.MoveCamera_DOFieldOfView, CameraStateMark.isControlled, true);
        });
        cam.transform.DOMove(Vector3.zero, 1.5f).SetSpeedBased(true);
    }

    /// <summary>
    /// Same two-stage return, calling onCompalte when the move to the origin completes.
    /// </summary>
    public void MoveCameraStartPosition(Action onCompalte)
    {
        cam.transform.DOKill();
        cam.DOKill();
        SetCameraStateControl(ControlMark.MoveCamera_DOFieldOfView, CameraStateMark.isControlled, false);
        cam.DOFieldOfView(m_CameraStartfieldOfView, 10f).SetSpeedBased(true).OnComplete(() =>
        {
            SetCameraStateControl(ControlMark.MoveCamera_DOMove, CameraStateMark.isControlled, false);
            cam.transform.DOMove(Vector3.zero, 1.5f).SetSpeedBased(true).OnComplete(() =>
            {
                onCompalte?.Invoke();
            }).OnKill(() =>
            {
                SetCameraStateControl(ControlMark.MoveCamera_DOMove, CameraStateMark.isControlled, true);
            });
        }).OnKill(() =>
        {
            SetCameraStateControl(ControlMark.MoveCamera_DOFieldOfView, CameraStateMark.isControlled, true);
        });
        cam.transform.DOMove(Vector3.zero, 1.5f).SetSpeedBased(true);
    }

    /// <summary>
    /// Jumps straight to the start view; killing the transform tweens fires a running return move's
    /// OnKill and releases its lock, but a field-of-view tween on the camera itself is not killed.
    /// </summary>
    public void MoveCameraStartPositionImmediately()
    {
        cam.transform.DOKill();
        cam.fieldOfView = m_CameraStartfieldOfView;
        cam.transform.position = Vector3.zero;
    }

    /// <summary>
    /// Computes the four corners of the far clip plane as if the camera stood at pos with its
    /// current rotation. With far plane 1000, field of view 60 and aspect 1.5, halfHeight is about
    /// 577 and halfWidth about 866.
    /// </summary>
    public void ClipPlane(Vector3 pos)
    {
        if (!cam)
        {
            // Without a camera, all corners collapse onto pos and path is left as it was.
            upperRight = upperLeft = lowerRight = lowerLeft = pos;
            return;
        }

        var transform = cam.transform;
        float clipPlane = cam.farClipPlane;

        var halfFOV = (cam.fieldOfView / 2) * ((float)Math.PI / 180);
        float halfHeight = cam.farClipPlane * Mathf.Tan(halfFOV);
        float halfWidth = halfHeight * cam.aspect;
        lowerRight = pos + transform.right * halfWidth - transform.up * halfHeight + transform.forward * clipPlane;
        lowerLeft = pos - transform.right * halfWidth - transform.up * halfHeight + transform.forward * clipPlane;
        upperRight = pos + transform.right * halfWidth + transform.up * halfHeight + transform.forward * clipPlane;
        upperLeft = pos - transform.right * halfWidth + transform.up * halfHeight + transform.forward * clipPlane;

        path.Clear();
        path.Add(lowerRight);
        path.Add(lowerLeft);
        path.Add(upperRight);
        path.Add(upperLeft);
    }

    public void NonActiveStateMoveCamUpdate()
    {

    }

    public void FirstDragStateMoveCamUpdate()
    {
        // The first drag frame only advances the state machine; movement begins with the next
        // state.
        currentState.SetNextState();
    }

    public void NormalDragStateMoveCamUpdate()
    {
        // A second finger switches to zoom mode instead of panning this frame.
        if (Input.touchCount > 1)
        {
            SetZoomModeState();

            return;
        }

        CameraMove();
    }

    public void ZoomModStateMoveCamUpdate()
    {

    }

    public void SetNonActiveState()
    {
        currentState = nonActiveState;
    }

    public void SetFirstDragState()
    {
        currentState = firstDragState;
    }

    public void SetNormalDragState()
    {
        currentState = normalDragState;
    }

    public void SetZoomModeState()
    {
        currentState = zoomModState;
    }

    /// <summary>
    /// Kills inertia and snap tweens so the finger takes over immediately, then advances the state.
    /// </summary>
    public void OnStartDrag()
    {
        cam.transform.DOKill();
        currentState.SetNextState();
    }

    public void OnEndDrag(Vector2 direction)
    {
        // Resetting to non-active before the inertia starts means the next drag begins again from
        // the first-drag state.
        SetNonActiveState();
        MoveCameraToBorder(direction);
    }

    public void OnDrag(Vector3 delta)
    {
        currentState.OnMoveCamUpdate();

        // Subtracting the delta moves the camera opposite to the finger, so the scene follows the
        // touch.
        posCamera = cam.transform.position - (Vector3)delta;

        // With clampValues.x 20 and a margin of 5, x stays within -25 to 25; z is left untouched.
        var posX = Mathf.Clamp(posCamera.x, -clampValues.x - addLimitsOfTheScreen.x, clampValues.x + addLimitsOfTheScreen.x);
        var posY = Mathf.Clamp(posCamera.y, startPositionCamera.y - bottomY - addLimitsOfTheScreen.y, startPositionCamera.y + clampValues.y + addLimitsOfTheScreen.y);

        posCamera.x = posX;
        posCamera.y = posY;
        cam.transform.position = posCamera;
    }

    private void MoveCameraToBorder(Vector2 direction)
    {
        cam.transform.DOKill();

        // Aims 10000 units opposite the swipe so the speed-based tween never reaches its target
        // before its speed budget runs out.
        m_endPointMovementCamera = cam.transform.position - (Vector3)direction.normalized * 10000;

        var magnitude = direction.SqrMagnitude();

        // Tiny swipes (squared length up to 0.07) start no inertia, and a camera already past a
        // limit is snapped back instead. When MoveToBorder in this condition returns true it has
        // already started a snap, and the call below starts the same snap again.
        if (direction.SqrMagnitude() == 0f
            || magnitude <= 0.07f
            || magnitude == 0f
            || MoveToBorder())
        {
            magnitude = 0f;
            MoveToBorder();
            return;
        }

        // Squared swipe lengths up to 10 end at speed 0.8, because the second test overrides the
        // first (0.5 becomes 0.2 and then 0.8); anything above 10 becomes 1.5.
        speedMovementCamera = direction.SqrMagnitude();

        if (direction.SqrMagnitude() < 1f)
        {
            speedMovementCamera = 0.2f;
        }

        if (direction.SqrMagnitude() <= 10f)
        {
            speedMovementCamera = 0.8f;
        }

        if (speedMovementCamera > 10f)
        {
            speedMovementCamera = 1.5f;
        }

        cam.transform.DOKill();

        cam.transform.DOMove(m_endPointMovementCamera, speedMovementCamera)
            .SetSpeedBased()
            .OnUpdate(() =>
            {
                CheckDoTweenUpdate();
            });
    }

    /// <summary>
    /// Runs each tween update: it kills the running tween and starts a new one at the current
    /// speed, then lowers the speed by the frame time, so the glide slows down every frame. At 60
    /// frames per second a speed of 0.8 lasts about 48 frames. While control is locked it returns
    /// at once and the current tween keeps going without being rebuilt.
    /// </summary>
    private void CheckDoTweenUpdate()
    {
        if (!IsControlled)
            return;

        cam.transform.DOKill();

        cam.transform.DOMove(m_endPointMovementCamera, speedMovementCamera)
          .SetSpeedBased()
          .OnUpdate(() =>
          {
              CheckDoTweenUpdate();
              CheckDoTweenComplate();
          })
          .OnComplete(() =>
          {
              MoveToBorder();
          });

        speedMovementCamera -= Time.deltaTime;
    }

    /// <summary>
    /// Ends the glide and snaps back once the speed budget is used up; otherwise it checks how
    /// close the camera is to the limits.
    /// </summary>
    private void CheckDoTweenComplate()
    {
        if (speedMovementCamera <= 0)
        {
            cam.transform.DOKill();
            MoveToBorder();
            return;
        }

        Check();
    }

    /// <summary>
    /// Tweens the camera back onto the clamp rectangle over a fixed 0.19 seconds and returns
    /// whether it had to. Corners are tested first and move both axes, resetting z to the start
    /// depth. Edge cases move one axis and run the checks again on completion. Setting the speed to
    /// -1 makes a running inertia loop stop at its next check.
    /// </summary>
    private bool MoveToBorder()
    {
        var timeMove = 0.19f;
        Ease ease = Ease.Flash;

        // The tests use >= and <=, so a camera lying exactly on a limit also counts as outside and
        // gets a zero-length snap.
        if (cam.transform.position.y >= startPositionCamera.y + clampValues.y
            && cam.transform.position.x >= clampValues.x)
        {
            speedMovementCamera = -1f;
            cam.transform.DOKill();
            cam.transform.DOMove(new Vector3(clampValues.x, startPositionCamera.y + clampValues.y, startPositionCamera.z), timeMove).SetEase(ease);
            return true;
        }

        if (cam.transform.position.y >= startPositionCamera.y + clampValues.y
            && cam.transform.position.x <= -clampValues.x)
        {
            speedMovementCamera = -1f;
            cam.transform.DOKill();
            cam.transform.DOMove(new Vector3(-clampValues.x, startPositionCamera.y + clampValues.y, startPositionCamera.z), timeMove).SetEase(ease);
            return true;
        }

        if (cam.transform.position.y <= startPositionCamera.y - bottomY
            && cam.transform.position.x >= clampValues.x)
        {
            speedMovementCamera = -1f;
            cam.transform.DOKill();
            cam.transform.DOMove(new Vector3(clampValues.x, startPositionCamera.y - bottomY, startPositionCamera.z), timeMove).SetEase(ease);
            return true;
        }

        if (cam.transform.position.y <= startPositionCamera.y - bottomY
            && cam.transform.position.x <= -clampValues.x)
        {
            speedMovementCamera = -1f;
            cam.transform.DOKill();
            cam.transform.DOMove(new Vector3(-clampValues.x, startPositionCamera.y - bottomY, startPositionCamera.z), timeMove).SetEase(ease);
            return true;
        }

        if (cam.transform.position.x >= clampValues.x)
        {
            speedMovementCamera = -1f;
            cam.transform.DOKill();
            cam.transform.DOMoveX(clampValues.x, timeMove).SetEase(ease)
                    .OnComplete(() =>
                    {
                        MoveToBorder();
                    });
            return true;
        }

        if (cam.transform.position.x <= -clampValues.x)
        {
            speedMovementCamera = -1f;
            cam.transform.DOKill();
            cam.transform.DOMoveX(-clampValues.x, timeMove).SetEase(ease)
                    .OnComplete(() =>
                    {
                        MoveToBorder();
                    });
            return true;
        }

        if (cam.transform.position.y >= startPositionCamera.y + clampValues.y)
        {
            speedMovementCamera = -1f;
            cam.transform.DOKill();
            cam.transform.DOMoveY(startPositionCamera.y + clampValues.y, timeMove).SetEase(ease)
                    .OnComplete(() =>
                    {
                        MoveToBorder();
                    });
            return true;
        }

        if (cam.transform.position.y <= startPositionCamera.y - bottomY)
        {
            speedMovementCamera = -1f;
            cam.transform.DOKill();
            cam.transform.DOMoveY(startPositionCamera.y - bottomY, timeMove).SetEase(ease)
                    .OnComplete(() =>
                    {
                        MoveToBorder();
                    });
            return true;
        }

        return false;
    }

    /// <summary>
    /// Starts the snap-back once the camera is within one unit of the outer limit (clamp plus
    /// margin) on either axis, corners first; otherwise it clamps the camera in place.
    /// </summary>
    private void Check()
    {
        if (cam.transform.position.x >= clampValues.x + addLimitsOfTheScreen.x - 1f
            && cam.transform.position.y >= startPositionCamera.y + clampValues.y + addLimitsOfTheScreen.y - 1f)
        {
            MoveToBorder();
            return;
        }

        if (cam.transform.position.y >= startPositionCamera.y + clampValues.y + addLimitsOfTheScreen.y + 1f
            && cam.transform.position.x <= -clampValues.x - addLimitsOfTheScreen.x + 1f)
        {
            MoveToBorder();
            return;
        }

        if (cam.transform.position.y <= startPositionCamera.y - bottomY - addLimitsOfTheScreen.y + 1f
            && cam.transform.position.x >= clampValues.x + addLimitsOfTheScreen.x - 1f)
        {
            MoveToBorder();
            return;
        }

        // Unlike the other branches this one has no return, so the tests below also run.
        if (cam.transform.position.x >= clampValues.x + addLimitsOfTheScreen.x - 1f)
        {
            MoveToBorder();
        }

        if (cam.transform.position.x <= -clampValues.x - addLimitsOfTheScreen.x + 1f)
        {
            MoveToBorder();
            return;
        }

        if (cam.transform.position.y >= startPositionCamera.y + clampValues.y + addLimitsOfTheScreen.y - 1f)
        {
            MoveToBorder();
            return;
        }

        if (cam.transform.position.y <= startPositionCamera.y - bottomY - addLimitsOfTheScreen.y + 1f)
        {
            MoveToBorder();
            return;
        }

        CameraMove();
    }

    /// <summary>
    /// Refreshes the limits and clamps the current position to the outer limits, keeping z; the
    /// result is always true.
    /// </summary>
    private bool CameraMove()
    {
        GetCelampvalues(Vector2.zero);
        posCamera = cam.transform.position;

        var posX = Mathf.Clamp(posCamera.x, -clampValues.x - addLimitsOfTheScreen.x , clampValues.x + addLimitsOfTheScreen.x);
        var posY = Mathf.Clamp(posCamera.y, startPositionCamera.y - bottomY - addLimitsOfTheScreen.y, startPositionCamera.y +clampValues.y + addLimitsOfTheScreen.y);

        posCamera = new Vector3(posX, posY, cam.transform.position.z);
        cam.transform.position = posCamera;

        return true;
    }

    /// <summary>
    /// Casts a line from the start position to the upper-left far corner; the hit on the playfield
    /// gives how far the visible edge is from the center. With border width 100 and a hit at x -30,
    /// clampValues.x is 20. A narrower field of view moves the hit toward the center and widens the
    /// allowed travel. With no hit, the previous limits are kept.
    /// </summary>
    private void GetCelampvalues(Vector2 point)
    {
        RaycastHit hit;

        Physics.Linecast(startPositionCamera, upperLeft, out hit);

        if (hit.collider != null)
        {
            clampValues = new Vector2(Mathf.Abs(BordersCamera.bounds.size.x / 2) - Mathf.Abs(hit.point.x),
                Mathf.Abs(Mathf.Abs(BordersCamera.transform.position.y + BordersCamera.bounds.size.y / 2) - Mathf.Abs(hit.point.y)));
            bottomY = clampValues.y;
        }
    }

    /// <summary>
    /// Same limits as GetCelampvalues, returned instead of stored and with no hit check; a missed
    /// cast leaves hit.point at zero.
    /// </summary>
    private Vector2 GetMaxInWorldSpace()
    {
        RaycastHit hit;
        Physics.Linecast(startPositionCamera, upperLeft, out hit);

        return new Vector2(Mathf.Abs(BordersCamera.bounds.size.x / 2) - Mathf.Abs(hit.point.x),
            Mathf.Abs(Mathf.Abs(BordersCamera.transform.position.y + BordersCamera.bounds.size.y / 2) - Mathf.Abs(hit.point.y)));
    }

    /// <summary>
    /// Runs after each pinch step: it recomputes corners and limits for the current field of view,
    /// clamps the position into them and snaps to the border if the camera lies on or beyond a
    /// limit.
    /// </summary>
    public void CameraMoveZoomUnityIOS()
    {
        ClipPlane(startPositionCamera);

        GetCelampvalues(Vector2.zero);
        posCamera = cam.transform.position;

        posCamera = new Vector3(posCamera.x, posCamera.y, cam.transform.position.z);

        var posX = Mathf.Clamp(posCamera.x, -clampValues.x - addLimitsOfTheScreen.x, clampValues.x + addLimitsOfTheScreen.x);
        var posY = Mathf.Clamp(posCamera.y, startPositionCamera.y - bottomY - addLimitsOfTheScreen.y, startPositionCamera.y + clampValues.y + addLimitsOfTheScreen.y);

        posCamera = new Vector3(posX, posY, cam.transform.position.z);
        cam.transform.position = posCamera;

        MoveToBorder();
    }

    /// <summary>
    /// One lock entry, keyed by control mark and state mark.
    /// </summary>
    private struct CameraStateControlOrder
    {
        public string controlMark;
        public CameraStateMark stateMark;
        public bool state;

        public CameraStateControlOrder(string ControlMark, CameraStateMark StateMark, bool State)
        {
            controlMark = ControlMark;
            stateMark = StateMark;
            state = State;
        }  
    }

    /// <summary>
    /// Only entries with state false are ever added, so the list holds the locks currently taken.
    /// </summary>
    static List<CameraStateControlOrder> cameraStateControlOrderList = new List<CameraStateControlOrder>();

    /// <summary>
    /// Converts the enum mark to its name and forwards to the string overload.
    /// </summary>
    public static void SetCameraStateControl(ControlMark controlMark, CameraStateMark stateMark, bool state, bool sendErrorLogs = true)
    {
        SetCameraStateControl(controlMark.ToString(), stateMark, state, sendErrorLogs);
    }

    /// <summary>
    /// Passing false takes a lock and passing true releases it. Taking an existing lock again, or
    /// releasing one that is not held, logs an error unless sendErrorLogs is false. Taking an
    /// isControlled lock kills all tweens on the static camera's transform and needs _cam to be
    /// set.
    /// </summary>
    public static void SetCameraStateControl(string controlMark, CameraStateMark stateMark, bool state, bool sendErrorLogs = true)
    {
        int index = cameraStateControlOrderList.FindIndex(item => item.controlMark == controlMark && item.stateMark == stateMark);

        if (index != -1)
        {
            if (cameraStateControlOrderList[index].state != state)
            {
                cameraStateControlOrderList.RemoveAt(index);
            }
            else if (sendErrorLogs)
            {
                Debug.LogError("[MoveCamera:SetCameraStateControl]: Duplicate state in CameraStateControlOrderList. ControlMark: " + controlMark + ", StateMark: " + stateMark + ", State: " + state);
            }
        }
        else if (!state)
        {
            cameraStateControlOrderList.Add(new CameraStateControlOrder(controlMark, stateMark, state));

            if (stateMark == CameraStateMark.isControlled)
            {
                _cam.transform.DOKill();
            }
        }
        else if (sendErrorLogs)
        {
            Debug.LogError("[MoveCamera:SetCameraStateControl]: Camera already in default state. ControlMark: " + controlMark + ", StateMark: " + stateMark + ", State: " + state);
        }
    }

    /// <summary>
    /// True while no isControlled lock is held.
    /// </summary>
    public static bool IsControlled
    {
        get
        {
            bool result = cameraStateControlOrderList.Exists(item => item.stateMark == CameraStateMark.isControlled && !item.state);
            return !result;
        }
    }
    
    /// <summary>
    /// Also false while an autoControlledOutsideTheAction lock is held.
    /// </summary>
    public static bool IsAutoControlledOutsideTheAction
    {
        get
        {
            bool result = cameraStateControlOrderList.Exists(item => 
                                                    item.stateMark == CameraStateMark.isControlled && !item.state ||
                                                    item.stateMark == CameraStateMark.autoControlledOutsideTheAction && !item.state);
            return !result;
        }
    }

    /// <summary>
    /// The strictest check: any lock of the three kinds makes it false.
    /// </summary>
    public static bool IsControlledByPlayer
    {
        get
        {
            bool result = cameraStateControlOrderList.Exists(item => 
                                                    item.stateMark == CameraStateMark.isControlled && !item.state || 
                                                    item.stateMark == CameraStateMark.autoControlledOutsideTheAction && !item.state || 
                                                    item.stateMark == CameraStateMark.controlledByPlayer && !item.state);
            return !result;
        }
    }

    /// <summary>
    /// Everything here waits while an isControlled lock is held.
    /// </summary>
    private void Update()
    {
        if (IsControlled)
        {
            // Pinch zoom needs player control, zoomTrue and exactly two touches, with at least one
            // finger moving.
            if (IsControlledByPlayer && zoomTrue && (Input.touchCount == 2))
            {
				if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
				{
					var prevoiusPos = Input.GetTouch(0).position - Input.GetTouch(1).position;
					// Finger separation one frame earlier, rebuilt by subtracting each touch's
					// delta from its position.
					var previousPos = (Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition);

					// Positive when the fingers spread apart; changes within 0.9 pixels are
					// ignored.
					float deltaMagnitude = prevoiusPos.magnitude - previousPos.magnitude;

                    if(deltaMagnitude > 0.9f)
                    {
						// Each spread step lowers the field of view by 0.8 at 10 degrees per
						// second while it is still at or above minSizeZoom, so it can overshoot
						// below it by up to 0.8.
						if (cam.fieldOfView >= minSizeZoom)
						{
							fieldOfViewTween.Kill();
							fieldOfViewTween = DOTween.To(() => cam.fieldOfView, i => cam.fieldOfView = i, cam.fieldOfView - 0.8f, 10f).SetSpeedBased();

							CameraMoveZoomUnityIOS();
						}
					}
					else if (deltaMagnitude < -0.9f)
					{
						// Pinching in raises the field of view by 0.8 while it is at or below
						// startFieldOfView, which can overshoot above it by up to 0.8.
						if (cam.fieldOfView <= startFieldOfView)
						{
							fieldOfViewTween.Kill();
							fieldOfViewTween = DOTween.To(() => cam.fieldOfView, i => cam.fieldOfView = i, cam.fieldOfView + 0.8f, 10f).SetSpeedBased();
							CameraMoveZoomUnityIOS();
						}
					}
				} 
            }
            else
            {
				// Without an active pinch, a view within 0.3 of the minimum eases to minSizeZoom
				// plus one; with minSizeZoom 10, a view at 9.2 goes back to 11.
				if (IsAutoControlledOutsideTheAction && (cam.fieldOfView <= minSizeZoom + 0.3f))
				{
					fieldOfViewTween.Kill();
					fieldOfViewTween = DOTween.To(() => cam.fieldOfView, i => cam.fieldOfView = i, minSizeZoom + 1f, 5f).SetSpeedBased();
				}

				// Likewise a view within 0.3 of the start value eases to startFieldOfView minus
				// one, undoing zoom-out overshoot.
				if (cam.fieldOfView >= startFieldOfView - 0.3f)
				{
					fieldOfViewTween.Kill();
					fieldOfViewTween = DOTween.To(() => cam.fieldOfView, i => cam.fieldOfView = i, startFieldOfView - 1f, 5f).SetSpeedBased();
				}
			}
        }
    }
}
