using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Кнопка палитры редактора: a click, or the start of a drag onto a cell, makes its piece the one
/// that board cells place (Match3Editor.CurrentGameBoardPieceEditor). The active button is green.
/// </summary>
public class EditorGameBoardPiece : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IDragHandler, IPointerEnterHandler, IPointerExitHandler
{
	[Tooltip("Тип элемента, который кладется на поле")]
	[SerializeField]
	private GameBoardPieceInstanceEditor m_GameBoardPieceEditorType;

	[Tooltip("Ссылка на текст подсказки")]
	[SerializeField]
	private Text m_TooltipText;

	public GameBoardPieceInstanceEditor GameBoardPieceEditorType
	{
		get { return m_GameBoardPieceEditorType; }
	}

	private void Start()
	{
		Match3Editor.Instance.AddGameBoardPiece(this);
	}

	public void ActivatePieceEditor()
	{
		Match3Editor.CurrentGameBoardPieceEditor = m_GameBoardPieceEditorType;
		GetComponent<Image>().color = Color.green;
	}

	public void DeactivatePieceEditor()
	{
		GetComponent<Image>().color = Color.white;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Match3Editor.Instance.ResetEditorCanvasGameBoardPiece();
		ActivatePieceEditor();
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		Match3Editor.Instance.ResetEditorCanvasGameBoardPiece();
		ActivatePieceEditor();
	}

	// The drop on a cell (EditorGameBoardCell.OnDrop) places the piece; nothing moves while dragging.
	public void OnDrag(PointerEventData eventData)
	{
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		m_TooltipText.text = Match3Editor.GetTextForTooltip(m_GameBoardPieceEditorType);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		m_TooltipText.text = string.Empty;
	}
}
