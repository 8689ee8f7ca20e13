/*
 * Turns a globe about the world Y axis from pointer drags and zooms it by scaling its parent.
 * OnDrag rotates the object directly and stores the latest pointer movement as spinSpeed. After
 * release, Update keeps turning the globe at that speed and decays it to a stop. OnPointerDown and
 * OnDrag zero spinSpeed, so touching the globe halts any coasting. Zoom clamps the parent's
 * uniform scale between its starting scale and 0.4 above it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class GlobeSphereController : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler, IEndDragHandler
{
    [SerializeField]
    private float rotationSpeed = 0.5f;
    [SerializeField]
    private float rotationMaxSpeed = 0.5f;
    private float rotationTimer = 0;
    [SerializeField]
    private float rotationTimerDelay = 2;
    [SerializeField]
    public float idleRotationSpeed;

    private readonly Vector2 standardScreenResolution = new Vector2(2732, 1710);

    private Vector3 previousMousePos = Vector3.zero;
    private Vector3 offset = Vector3.zero;
    private bool mouseDown = false;
    private bool boostedSpin = false;
    [SerializeField]
    private float boostedSpinOffsetMultiplier = 0.2f;
    [SerializeField]
    private float minOffsetForBoostedSpin = 5;
    [SerializeField]
    private float boostedSpinSlowdownSpeed = 0.3f;

    /// <summary>
    /// Pointer velocity in screen sizes per second: the pixel delta divided by screen width or
    /// height, then by frame time. Only x drives rotation.
    /// </summary>
    private Vector3 spinSpeed = new Vector3(0f, 0f, 0f);
    /// <summary>
    /// Turns spinSpeed.x into degrees per second in Update, so a spinSpeed.x of 0.5 turns the globe
    /// 50 degrees per second.
    /// </summary>
    private float spinSpeedMultiplier = 100;
    /// <summary>
    /// Proportional decay per second, applied after the constant decay below. Together they slow
    /// the coast smoothly and still bring it to an exact stop.
    /// </summary>
    private float spinDeceleration = 0.6f;
    private float spinConstDeceleration = 0.5f;

    // Zoom
    [SerializeField]
    private float zoomSpeed = 0.3f;
    [SerializeField]
    private float maxZoom = 0;
    [SerializeField]
    private float minZoom = 0;

    // Sounds
    private float soundVolume = 0.0f;
    [SerializeField]
    private float soundFadeInOutSpeed = 0.03f;
    private bool fadeOut = false;

    private bool isBlockedDrag = false;
    private void Awake()
    {
        // The parent's starting scale becomes the zoom floor, so zoom can only enlarge from there,
        // by at most 0.4.
        minZoom = transform.parent.localScale.x;
        maxZoom = minZoom + 0.4f;
    }

    /// <summary>
    /// While released and boosted, this turns by -offset.x clamped to ±rotationMaxSpeed and moves
    /// each offset component toward zero by boostedSpinSlowdownSpeed. A component already under one
    /// step is left as is, and the spin ends with offset cleared once both are under one step.
    /// soundVolume rises by soundFadeInOutSpeed per call until both axes have fewer steps left than
    /// a full fade takes (1/soundFadeInOutSpeed), then falls.
    /// </summary>
    private void OldUpdatefunction()
    {
        if (!mouseDown)
        {
            if (boostedSpin)
            {
                transform.Rotate(Mathf.Clamp(0, -rotationMaxSpeed, rotationMaxSpeed), Mathf.Clamp(-offset.x, -rotationMaxSpeed, rotationMaxSpeed), 0, Space.World);
                var offsetXNonAbsolutVal = offset.x;
                var offsetYNonAbsolutVal = offset.y;
                var offsetX = Mathf.Abs(offsetXNonAbsolutVal);
                var offsetY = Mathf.Abs(offsetYNonAbsolutVal);
                if (offsetX < boostedSpinSlowdownSpeed)
                    offsetX = 0;
                if (offsetY < boostedSpinSlowdownSpeed)
                    offsetY = 0;
                if (offsetX < float.Epsilon && offsetY < float.Epsilon)
                {
                    boostedSpin = false;
                    fadeOut = false;
                    offset = Vector3.zero;
                    soundVolume = 0.0f;
                }
                else
                {
                    offset -= new Vector3(offsetX < float.Epsilon ? 0 : offsetXNonAbsolutVal > 0 ? boostedSpinSlowdownSpeed : -boostedSpinSlowdownSpeed,
                                          offsetY < float.Epsilon ? 0 : offsetYNonAbsolutVal > 0 ? boostedSpinSlowdownSpeed : -boostedSpinSlowdownSpeed, 0);
                    offset.x = Mathf.Clamp(offset.x, -rotationMaxSpeed, rotationMaxSpeed);
                    offset.y = Mathf.Clamp(offset.y, -rotationMaxSpeed, rotationMaxSpeed);
                    if (Mathf.Abs(offset.x) / boostedSpinSlowdownSpeed < (1 / soundFadeInOutSpeed) &&
                       Mathf.Abs(offset.y) / boostedSpinSlowdownSpeed < (1 / soundFadeInOutSpeed))
                    {
                        fadeOut = true;
                    }
                    soundVolume -= fadeOut ? soundFadeInOutSpeed : -soundFadeInOutSpeed;
                    soundVolume = Mathf.Clamp(soundVolume, 0, 1);
                }
                return;
            }
            else
            {
                if (rotationTimer < float.Epsilon)
                {
                    transform.Rotate(0, -idleRotationSpeed, 0);
                    Debug.Log("rotationTimer " + transform.rotation);
                }
                else
                {
                    Debug.Log("-----");
                }
            }
        }
        // Zoom
        if (Input.GetAxis("Mouse ScrollWheel") < 0)
        {
            ZoomOut();
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0)
        {
            ZoomIn();
        }
    }

    private void Update()
    {
        if (!mouseDown)
        {
            // The minus sign matches OnDrag's rotation, so the globe keeps turning in the drag
            // direction.
            transform.Rotate(new Vector3(0, -spinSpeed.x * Time.deltaTime * spinSpeedMultiplier, 0), Space.World);
            // The constant step runs only while it cannot push the speed past zero; anything
            // smaller snaps to zero. With deltaTime 0.02 and spinSpeed.x 1, the constant step
            // leaves 0.99 and the proportional step removes 0.6*0.99*0.02 = 0.01188, giving
            // 0.97812.
            if (Mathf.Abs(spinSpeed.x) >= spinConstDeceleration * Time.deltaTime) {
                spinSpeed -= new Vector3(spinConstDeceleration * Time.deltaTime, 0f, 0f) * Mathf.Sign(spinSpeed.x);
                spinSpeed -= (spinDeceleration * spinSpeed) * Time.deltaTime;
            } else {
                spinSpeed = new Vector3(0f, 0f, 0f);
            }
        }
    }

    public void BlockUpDrag()
    {
    }

    public void UnBlockDrag()
    {
    }

    /// <summary>
    /// Dividing by the screen size keeps the speed independent of resolution: 100 pixels on a
    /// 2000-pixel-wide screen gives x = 0.05. z stays 0.
    /// </summary>
    private Vector3 NormalizeOnPointerOffset(Vector3 offset)
    {
        return new Vector3(0, 0, 0)
        {
            x = offset.x / Screen.width,
            y = offset.y / Screen.height
        };
    }

    /// <summary>
    /// Adds zoomSpeed to every axis of the parent scale, then clamps using x. With minZoom 1 and
    /// zoomSpeed 0.3, successive calls give 1.3, then 1.4. Nothing changes while isBlockedDrag is
    /// set.
    /// </summary>
    private void ZoomIn()
    {
        if (!isBlockedDrag) transform.parent.localScale += new Vector3(zoomSpeed, zoomSpeed, zoomSpeed);
        var zoom = Mathf.Clamp(transform.parent.localScale.x, minZoom, maxZoom);
        if (!isBlockedDrag) transform.parent.localScale = new Vector3(zoom, zoom, zoom);
    }

    private void ZoomOut()
    {
        if (!isBlockedDrag) transform.parent.localScale -= new Vector3(zoomSpeed, zoomSpeed, zoomSpeed);
        var zoom = Mathf.Clamp(transform.parent.localScale.x, minZoom, maxZoom);
        if (!isBlockedDrag) transform.parent.localScale = new Vector3(zoom, zoom, zoom);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Grabbing the globe cancels the boosted-spin state and the coast speed; previousMousePos
        // becomes the base for the first OnDrag delta.
        mouseDown = true;
        previousMousePos = eventData.position;
        boostedSpin = false;
        fadeOut = false;
        offset = Vector3.zero;
        soundVolume = 0.0f;
        spinSpeed = new Vector3(0f, 0f, 0f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // A final per-event move of more than minOffsetForBoostedSpin pixels on either axis is
        // kept, scaled, as a boosted spin; smaller moves are cleared and rotationTimer is set.
        // Update's coasting reads neither field; it uses spinSpeed.
        if (Mathf.Abs(offset.x) > minOffsetForBoostedSpin || Mathf.Abs(offset.y) > minOffsetForBoostedSpin)
        {
            boostedSpin = true;
            offset = new Vector3(offset.x * boostedSpinOffsetMultiplier, offset.y * boostedSpinOffsetMultiplier, 0);
            rotationTimer = 0;
            fadeOut = false;
            soundVolume = 0.0f;
        }
        else
        {
            offset = Vector3.zero;
            rotationTimer = rotationTimerDelay;
        }
        mouseDown = false;
        previousMousePos = Vector3.zero;
    }
    public void Pause() {
        rotationTimer = rotationTimerDelay;
    }
    public void OnDrag(PointerEventData eventData)
    {
        spinSpeed = new Vector3(0f, 0f, 0f);
        // A drag without a prior OnPointerDown only seeds previousMousePos from the press
        // position; spinSpeed stays zero and nothing turns on this event.
        if (!mouseDown) {
            mouseDown = true;
            previousMousePos = eventData.pressPosition;
            offset = Vector3.zero;
            return;
        }
        // Pixel delta since the previous drag event, so the release speed is the last event's move
        // over the current frame time.
        offset = new Vector3(eventData.position.x, eventData.position.y, 0) - previousMousePos;
        spinSpeed = NormalizeOnPointerOffset(offset) / Time.deltaTime;
        previousMousePos = eventData.position;
        // With rotationSpeed 0.5, a 40-pixel move to the right turns the globe -20 degrees about
        // world Y.
        if (!isBlockedDrag) transform.Rotate(new Vector3(0, - offset.x * rotationSpeed, 0), Space.World);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        mouseDown = false;
        previousMousePos = Vector3.zero;
    }
}
