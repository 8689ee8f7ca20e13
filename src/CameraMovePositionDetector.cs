/*
 * Passes UI drag gestures to a MoveCamera and turns the end of a drag into a fling speed. A drag
 * counts as inertial only when it starts with exactly one touch, and Update clears that as soon as
 * two or more touches appear. OnEndDrag measures how far the mouse moved since the last OnDrag
 * call and sends that speed to MoveCamera.OnEndDrag. Pointer down and up switch MoveCamera's zoom
 * flag on and off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class CameraMovePositionDetector : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler {

    [SerializeField]
    private MoveCamera moveCamera;
    public float _speed = 2.0f;
    public float _maxRadius = 0.2f;
    public float _amplitude = 0.01f;
    public float _waneSize = 0.05f;
    /// <summary>
    /// Static, so every instance of this detector shares one value.
    /// </summary>
    private static bool controlInertialMotion;
    private float AxisX;
    private float AxisY;
    private Vector2 lastMousepos;

    //Функция перетаскивания камеры в игровом мире
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (Input.touchCount == 1 && MoveCamera.IsControlledByPlayer)
        {
            controlInertialMotion = true;
            moveCamera.OnStartDrag();
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (MoveCamera.IsControlledByPlayer)
        {
            // Scales the pixel delta down, so a 400-pixel delta becomes 0.5 units.
            moveCamera.OnDrag(new Vector3(eventData.delta.x, eventData.delta.y, 0) / 800f);
            lastMousepos = Input.mousePosition;
        }
    }
    void Update()
    {
        if (MoveCamera.IsControlledByPlayer)
        {
            if (Input.touchCount >= 2)
                controlInertialMotion = false;
        }
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        if (MoveCamera.IsControlledByPlayer)
        {
            // Gives speed in screen widths per second: moving 20 px in a 0.02 s frame on a 1000 px
            // screen gives 1.
            AxisX = (Input.mousePosition.x - lastMousepos.x) / Time.deltaTime / Screen.width / 1f;
            AxisY = (Input.mousePosition.y - lastMousepos.y) / Time.deltaTime / Screen.height / 1f;
            // The OnEndDrag result depends on lastMousepos having been set by OnDrag, so it covers
            // only the final frame's movement.
            lastMousepos = Input.mousePosition;
            moveCamera.OnEndDrag(new Vector2(AxisX, AxisY));
            AxisX = 0f;
            AxisY = 0f;
        }
    }
    //Функция перетаскивания камеры в игровом мире

    public void OnPointerDown(PointerEventData eventData)
    {
        //Реализация зума камеры на карте
        moveCamera.zoomTrue = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        //Реализация зума камеры на карте
        moveCamera.zoomTrue = false;
    }
}
