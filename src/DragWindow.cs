/*
 * Lets the user drag this object's parent panel around its canvas. A press records where inside
 * the panel the pointer grabbed it, and each drag step places the panel so that the grabbed point
 * stays under the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragWindow : MonoBehaviour, IPointerDownHandler, IDragHandler
{
    private Vector2 m_LocalPointerOffset;
    private RectTransform m_CanvasRectTransform;
    private RectTransform m_DraggedPanelRectTransform;

    private void Start()
    {
        var canvas = GetComponentInParent<Canvas>();
        if (canvas != null)
        {
            m_CanvasRectTransform = canvas.transform as RectTransform;
            // The panel that moves is the parent, so this component can sit on a handle such as a
            // title bar.
            m_DraggedPanelRectTransform = transform.parent as RectTransform;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // The offset is in the panel's local space, measured from its pivot.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(m_DraggedPanelRectTransform, eventData.position, eventData.pressEventCamera, out m_LocalPointerOffset);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (m_DraggedPanelRectTransform == null)
            return;

        Vector2 localPointerPosition;

        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_CanvasRectTransform, eventData.position, eventData.pressEventCamera, out localPointerPosition))
            m_DraggedPanelRectTransform.localPosition = localPointerPosition - m_LocalPointerOffset;
    }
}
