/*
 * Shows a tutorial arrow that points at a board position from one of four directions. Init hides
 * the arrow, resets its position and caches half the width and height of the arrow image. Show
 * uses those halves to shift the arrow off the target point along its axis. The direction comes
 * from a z rotation of 0 or -90 degrees, combined with an optional horizontal mirror. Show resets
 * the scale to one first, so a mirror from an earlier call does not carry over.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Стрелка для подсказки.
/// </summary>
[Serializable]
public class TutorialArrow
{
    [SerializeField, Tooltip("Ссылка игровой объект стрелки")] private GameObject m_TutorialArrowParentGO;
    [SerializeField, Tooltip("Ссылка RectTransform Shape")] private RectTransform m_TutorialArrowTransform;
    [SerializeField, Tooltip("Ссылка RectTransform рисунка стрелки")] private RectTransform m_ArrowImageTransform;
    /// <summary>
    /// The half sizes are measured only while they are still zero, so later Init calls keep the
    /// first measured values. The exception is an image that had zero size at that time.
    /// </summary>
    private float m_HalfWidthArrow;
    private float m_HalfHeightArrow;

    public bool IsShowed { get; private set; } = false;

    public void Init()
    {
        m_TutorialArrowParentGO.SetActive(false);
        IsShowed = false;
        m_TutorialArrowTransform.anchoredPosition = Vector2.zero;
        if (m_HalfWidthArrow == 0)
        {
            m_HalfWidthArrow = m_ArrowImageTransform.sizeDelta.x * 0.5f;
        }

        if (m_HalfHeightArrow == 0)
        {
            m_HalfHeightArrow = m_ArrowImageTransform.sizeDelta.y * 0.5f;
        }
    }

    public void Show(Vector3 worldPosition, Direction direction)
    {
        m_TutorialArrowParentGO.SetActive(true);
        IsShowed = true;
        m_TutorialArrowTransform.localScale = Vector3.one;

        if (direction == Direction.Right)
        {
            m_TutorialArrowTransform.localEulerAngles = Vector3.zero;
            // Right uses no rotation and shifts the arrow left by half its width. For example, a
            // target x of 2 units at 100 pixels per unit with a 60 pixel wide arrow gives an
            // anchored x of 170.
            m_TutorialArrowTransform.anchoredPosition = 
                new Vector2(worldPosition.x * Match3Manager.PIXEL_PER_UNIT - m_HalfWidthArrow, worldPosition.y * Match3Manager.PIXEL_PER_UNIT);          
        }
        else if (direction == Direction.Left)
        {
            m_TutorialArrowTransform.localEulerAngles = Vector3.zero;
            // Left mirrors the arrow horizontally and shifts it right by half its width instead.
            m_TutorialArrowTransform.localScale = new Vector3(-1f, 1f, 1f);
            m_TutorialArrowTransform.anchoredPosition = 
                new Vector2(worldPosition.x * Match3Manager.PIXEL_PER_UNIT + m_HalfWidthArrow, worldPosition.y * Match3Manager.PIXEL_PER_UNIT);
        }
        else if (direction == Direction.Up)
        {
            // Up rotates by -90 degrees and mirrors, while Down only rotates. Both shift the arrow
            // down by half the image height.
            m_TutorialArrowTransform.localEulerAngles = new Vector3(0f, 0f, -90f);
            m_TutorialArrowTransform.localScale = new Vector3(-1f, 1f, 1f);
            m_TutorialArrowTransform.anchoredPosition = 
                new Vector2(worldPosition.x * Match3Manager.PIXEL_PER_UNIT, worldPosition.y * Match3Manager.PIXEL_PER_UNIT - m_HalfHeightArrow);
        }
        else if (direction == Direction.Down)
        {
            m_TutorialArrowTransform.localEulerAngles = new Vector3(0f, 0f, -90f);
            m_TutorialArrowTransform.anchoredPosition = 
                new Vector2(worldPosition.x * Match3Manager.PIXEL_PER_UNIT, worldPosition.y * Match3Manager.PIXEL_PER_UNIT - m_HalfHeightArrow);
        }
        else
        {
            // For any other value this only logs. The arrow is still active with scale one and
            // keeps its previous rotation and position.
            Debug.LogError("=== Tutorial arrow not write code for this direction = " + direction);
        }

    }
}
