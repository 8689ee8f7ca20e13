/*
 * Places a clickable box over one board cell so that a click still reaches that cell while a
 * tutorial hint is shown. Init hides and sizes the box, and Show moves it to the target and turns
 * on click passing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Клик сквозь подсказку по ячейке поля.
/// </summary>
[Serializable]
public class Match3CellClickTranslator
{
    [SerializeField] private GameObject m_ShapeGO;
    [SerializeField] private RectTransform m_CellClickRectTransform;
    [SerializeField] private TutorialRaycastTranslator m_TutorialRaycastTranslator;

    public bool IsShowed { get; private set; } = false;

    public void Init()
    {
        m_ShapeGO.SetActive(false);
        IsShowed = false;
        // The box is 1.2 cells square, a little larger than the cell. For example, a cell of 1
        // unit at 100 pixels per unit gives 120 by 120.
        m_CellClickRectTransform.sizeDelta = new Vector2(1.2f * GameBoardCell.CELL_SIZE * Match3Manager.PIXEL_PER_UNIT, 1.2f * GameBoardCell.CELL_SIZE * Match3Manager.PIXEL_PER_UNIT);
        m_CellClickRectTransform.anchoredPosition = Vector2.zero;
    }

    public void Show(Vector3 worldPosition)
    {
        m_ShapeGO.SetActive(true);
        IsShowed = true;
        // A world position becomes an anchored position by multiplying x and y by PIXEL_PER_UNIT.
        m_CellClickRectTransform.anchoredPosition = new Vector2(worldPosition.x * Match3Manager.PIXEL_PER_UNIT, worldPosition.y * Match3Manager.PIXEL_PER_UNIT);
        m_TutorialRaycastTranslator.SetIsClickable(true);
    }
}
