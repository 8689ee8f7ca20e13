/*
 * Positions and sizes a tutorial highlight shape on the board UI from world coordinates. Init
 * hides the shape, gives it one cell's size and makes its image catch raycasts. Each Show overload
 * activates the shape and converts the world position to anchored pixels. Each one also sets the
 * same clickable flag on both the raycast translator and the image, so that clicks are either
 * passed on or blocked by both together. The overloads differ only in whether they set a sprite
 * and where the size comes from.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shape подсказки.
/// </summary>
[Serializable]
public class ShapeViewMatch3Tutorial
{
    [SerializeField, Tooltip("Ссылка игровой объект фигуры")] private GameObject m_ShapeGO;
    [SerializeField, Tooltip("Ссылка RectTransform фигуры")] private RectTransform m_ShapeRectTransform;
    [SerializeField, Tooltip("Ссылка на траслятор рейкаста")] private TutorialRaycastTranslator m_TutorialRaycastTranslator;
    [SerializeField] private Image m_TutorialImage;

    public bool IsShowed { get; private set; } = false;

    public void Init()
    {
        m_ShapeGO.SetActive(false);
        IsShowed = false;
        m_ShapeRectTransform.sizeDelta = new Vector2(GameBoardCell.CELL_SIZE * Match3Manager.PIXEL_PER_UNIT, GameBoardCell.CELL_SIZE * Match3Manager.PIXEL_PER_UNIT);
        m_ShapeRectTransform.anchoredPosition = Vector2.zero;
        // Init leaves the image catching raycasts until a Show call sets it from isClickable.
        m_TutorialImage.raycastTarget = true;
    }

    public void Show(Vector3 worldPosition, float width, float height, bool isClickable)
    {
        m_ShapeGO.SetActive(true);
        IsShowed = true;
        m_ShapeRectTransform.anchoredPosition = new Vector2(worldPosition.x * Match3Manager.PIXEL_PER_UNIT, worldPosition.y * Match3Manager.PIXEL_PER_UNIT);
        // Width and height come in world units and become pixels here. For example, 2 by 1 units
        // at 100 pixels per unit gives a 200 by 100 rect.
        m_ShapeRectTransform.sizeDelta = new Vector2(width * Match3Manager.PIXEL_PER_UNIT, height * Match3Manager.PIXEL_PER_UNIT);
        m_TutorialRaycastTranslator.SetIsClickable(isClickable);
        m_TutorialImage.raycastTarget = isClickable;
    }

    public void Show(Sprite sprite, Vector3 worldPosition, bool isClickable)
    {
        m_ShapeGO.SetActive(true);
        IsShowed = true;
        m_ShapeRectTransform.anchoredPosition = new Vector2(worldPosition.x * Match3Manager.PIXEL_PER_UNIT, worldPosition.y * Match3Manager.PIXEL_PER_UNIT);       
        m_TutorialRaycastTranslator.SetIsClickable(isClickable);
        m_TutorialImage.sprite = sprite;
        // The size comes from the sprite through SetNativeSize, so this replaces any size set
        // earlier by Init or another Show.
        m_TutorialImage.SetNativeSize();
        m_TutorialImage.raycastTarget = isClickable;
    }

    public void Show(Sprite sprite, Vector3 worldPosition, float width, float height, bool isClickable)
    {
        m_ShapeGO.SetActive(true);
        IsShowed = true;
        m_ShapeRectTransform.anchoredPosition = new Vector2(worldPosition.x * Match3Manager.PIXEL_PER_UNIT, worldPosition.y * Match3Manager.PIXEL_PER_UNIT);
        m_TutorialRaycastTranslator.SetIsClickable(isClickable);
         m_TutorialImage.sprite = sprite;
        // This overload sets the sprite but uses the given width and height instead of the
        // sprite's native size.
        m_ShapeRectTransform.sizeDelta = new Vector2(width * Match3Manager.PIXEL_PER_UNIT, height * Match3Manager.PIXEL_PER_UNIT);       
        m_TutorialImage.raycastTarget = isClickable;
    }
}
