/*
 * Vertical scroll that recycles content blocks: the arrow keys nudge the normalized position, and
 * whenever it reaches the top, the block that sits last in sibling order is moved to the front.
 * The view is then shifted down by m_OffsetMultipler with its velocity kept, so scrolling can
 * continue upward with no end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InfinityScroll : MonoBehaviour
{        
    [SerializeField]
	private RectTransform[] m_Content;
    [SerializeField]
    private ScrollRect m_ScrollRect;
    [SerializeField]
    private RectTransform m_Item;
    [SerializeField]
    private VerticalLayoutGroup m_LayoutGroup;

    [SerializeField]
    float m_PositionTreshold = 0.001f;
    [SerializeField]
    [Range(0f, 1f)]
    float m_OffsetMultipler = 1f;

    void Awake()
    {       
     
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Each key press moves the view one eighth of the scroll range.
            m_ScrollRect.verticalNormalizedPosition -= 0.125f;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            m_ScrollRect.verticalNormalizedPosition += 0.125f;
        }
        // At or past the top, the block with the highest sibling index, which a vertical layout
        // places at the bottom, is moved to the top.
        if (m_ScrollRect.verticalNormalizedPosition >= 1f)
        {
            Transform firstSibling = null;
            // maxIndex starts at 0, so a block at sibling index 0 is never picked, and
            // firstSibling stays null when every block is at index 0.
            int maxIndex = 0;
            int currentIndex = 0;
            for (int i = 0; i < m_Content.Length; i++)
            {
                currentIndex = m_Content[i].GetSiblingIndex();
                if (currentIndex > maxIndex)
                {
                    maxIndex = currentIndex;
                    firstSibling = m_Content[i];
                }
            }
            if (firstSibling != null)
            {
                firstSibling.SetAsFirstSibling();
            }
            // Velocity is saved and restored around the position change so the current scroll
            // keeps its momentum after the jump.
            var oldVelocity = m_ScrollRect.velocity;
            var updatedNormalizedPosition = m_ScrollRect.verticalNormalizedPosition;
            // Example: at 1.0 with a multiplier of 0.25, the view moves to 0.75.
            updatedNormalizedPosition = m_ScrollRect.verticalNormalizedPosition - m_OffsetMultipler;
            m_ScrollRect.verticalNormalizedPosition = updatedNormalizedPosition;
            m_ScrollRect.velocity = oldVelocity;
        }
    }

	/// <summary>
	/// Waits until the end of the frame, then moves back by one block's share of the range; with 4
	/// blocks that step is 0.25.
	/// </summary>
	private IEnumerator SetNormalizedPosition()
	{
		yield return new WaitForEndOfFrame();
		float updatedNormalizedPosition = m_ScrollRect.verticalNormalizedPosition;
		updatedNormalizedPosition = m_ScrollRect.verticalNormalizedPosition - (1f / (m_Content.Length));
		Debug.Log("old Position: " + m_ScrollRect.verticalNormalizedPosition + "; difference: " + (1 / m_Content.Length) + "; new position: " + updatedNormalizedPosition);
		m_ScrollRect.verticalNormalizedPosition = updatedNormalizedPosition;
	}
}
