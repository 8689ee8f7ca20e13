/*
 * Lets the editor change the board's move limit. Initialization wires the buttons and loads
 * GameBoard.StartMoveLimit, and every value that is entered passes through SetMoveLimit, which
 * raises it to the minimum. The confirm button or the Return key hands m_MoveLimit to
 * EditorGameBoard.SaveMoveLimit and destroys the dialog. Closing destroys it without saving.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Диалог лимита ходов уровня; the limit is never below LevelDescription.MIN_MOVE_LIMIT.
/// </summary>
public class MoveLimitDialog : MonoBehaviour
{
	[Tooltip("Ссылка на кнопку подтверждения")]
	[SerializeField]
	private Button m_ConfirmButton;
	[Tooltip("Ссылка на кнопку закрыть")]
	[SerializeField]
	private Button m_CloseButton;
	[Tooltip("Поле ввода лимита ходов")]
	[SerializeField]
	private InputField m_MoveLimitInputField;

	private int m_MoveLimit;

	private void Start()
	{
		name = "MoveLimitDialog";
		// The dialog goes under the first Canvas found. A zero sizeDelta sizes it to its anchor
		// rect, and being last sibling draws it above the other children.
		transform.SetParent(FindObjectOfType<Canvas>().transform);
		GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		transform.SetAsLastSibling();
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return))
		{
			SaveMoveLimit();
		}
	}

	public void Initialization()
	{
		m_ConfirmButton.onClick.AddListener(SaveMoveLimit);
		m_CloseButton.onClick.AddListener(CloseDialog);
		// The edit is read only when editing ends, so a half-typed value is not clamped while the
		// player is typing.
		m_MoveLimitInputField.onEndEdit.AddListener(a => OnMoveLimitEndEdit(m_MoveLimitInputField));

		SetMoveLimit(Match3Manager.Instance.GameBoard.StartMoveLimit);
	}

	private void OnMoveLimitEndEdit(InputField moveLimitInputField)
	{
		int limit;
		// When TryParse fails, limit is 0, so text such as "abc" becomes
		// LevelDescription.MIN_MOVE_LIMIT in SetMoveLimit.
		int.TryParse(moveLimitInputField.text, out limit);
		SetMoveLimit(limit);
	}

	private void SetMoveLimit(int limit)
	{
		// The text field is rewritten with the clamped value, so the field and m_MoveLimit stay in
		// step.
		m_MoveLimit = limit < LevelDescription.MIN_MOVE_LIMIT ? LevelDescription.MIN_MOVE_LIMIT : limit;
		m_MoveLimitInputField.text = m_MoveLimit.ToString();
	}

	/// <summary>
	/// The board must be an EditorGameBoard; any other board makes the cast throw
	/// InvalidCastException before the dialog closes.
	/// </summary>
	private void SaveMoveLimit()
	{
		((EditorGameBoard)Match3Manager.Instance.GameBoard).SaveMoveLimit(m_MoveLimit);
		CloseDialog();
	}

	private void CloseDialog()
	{
		Destroy(gameObject);
	}
}
