/*
 * Sets a ScrollRect's vertical and horizontal normalized positions to inspector values on Start.
 * The ScrollRect is taken from the field if one is assigned; otherwise it is looked up on first
 * use and cached in that field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRectDefaultPosition : MonoBehaviour
{

    [SerializeField]
    private ScrollRect m_ScrollRect;
    [SerializeField]
    [Range(0f, 1f)]
    private float m_VerticalDefaultPosition;
    [SerializeField]
    [Range(0f, 1f)]
    private float m_HorizontalDefaultPosition;
    public ScrollRect ScrollRect
    {
        get {
            if (m_ScrollRect == null)
            {
                // GetComponentInChildren searches this object and its descendants; GetComponent on
                // this object is the fallback when that finds nothing.
                m_ScrollRect = gameObject.GetComponentInChildren<ScrollRect>();
                if (m_ScrollRect == null)
                {
                    m_ScrollRect = gameObject.GetComponent<ScrollRect>();
                }
            }
            return m_ScrollRect;
        }
    }
	void Start()
	{
        SetDefaultPosition();
	}

    private void SetDefaultPosition()
    {
        // Logs the current positions through the error channel before they are overwritten.
        Debug.LogError("Set scrollRect: " + name + " - " + ScrollRect.verticalNormalizedPosition + "   " + ScrollRect.horizontalNormalizedPosition);
        // For vertical, 0 is the bottom and 1 the top; for horizontal, 0 is the left and 1 the
        // right.
        ScrollRect.verticalNormalizedPosition = m_VerticalDefaultPosition;
        ScrollRect.horizontalNormalizedPosition = m_HorizontalDefaultPosition;
    }
}
