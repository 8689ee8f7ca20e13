/*
 * Edits the editor board's exploding-item spawn settings in the same two steps as the ingredient
 * dialog. Initialization loads the explosion chance, maximum count and spawn list into the inputs
 * and slots. SaveItemExplosions, run from the confirm button or Return, passes all three to
 * SaveItemExplosionData and destroys the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Диалог выбора взрывающихся айтемов, их вероятности, шанса и максимума на поле. Slots as in
/// SelectItemDialog: a Toggle named after the item's ItemType with an InputField under it.
/// </summary>
public class SelectItemExplosionDialog : MonoBehaviour
{
	[Tooltip("Ссылка на кнопку подтверждения")]
	[SerializeField]
	private Button m_ConfirmButton;
	[Tooltip("Ссылка на кнопку закрыть")]
	[SerializeField]
	private Button m_CloseButton;
	[Tooltip("Поле ввода шанса появления взрывающегося айтема")]
	[SerializeField]
	private InputField m_ItemExplosionChanceInputField;
	[Tooltip("Поле ввода максимума взрывающихся айтемов на поле")]
	[SerializeField]
	private InputField m_MaxItemExplosionCountInputField;
	[Tooltip("Ссылка на панель взрывающихся айтемов")]
	[SerializeField]
	private Transform m_ItemExplosionPanel;

	private void Start()
	{
		name = "SelectItemExplosionDialog";
		// Joins the first Canvas found, resets its rect size, scale and position, and moves to the
		// end of the sibling list so it draws on top.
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
			SaveItemExplosions();
		}
	}

	public void Initialization()
	{
		m_ConfirmButton.onClick.AddListener(SaveItemExplosions);
		m_CloseButton.onClick.AddListener(CloseDialog);

		EditorGameBoard gameBoard = (EditorGameBoard)Match3Manager.Instance.GameBoard;
		m_ItemExplosionChanceInputField.text = gameBoard.ItemExplosionChance.ToString();
		m_MaxItemExplosionCountInputField.text = gameBoard.MaxItemExplosionCount.ToString();
		List<ItemExplosionProbabilityData> itemExplosions = gameBoard.GetListSpawnItemExplosion();
		// Slot names are compared with each entry's type.ToString(). An unlisted type leaves its
		// toggle off with 0 in its field.
		SelectItemDialog.ShowSlots(m_ItemExplosionPanel, type => itemExplosions.Find(d => d.type.ToString() == type)?.probability);
	}

	private void SaveItemExplosions()
	{
		// Enum.Parse turns each toggled slot's name back into an ItemType, so every slot must be
		// named after an ItemType member. A non-numeric probability is saved as 0.
		List<ItemExplosionProbabilityData> itemExplosions = SelectItemDialog.ReadSlots(m_ItemExplosionPanel, (type, probability) => new ItemExplosionProbabilityData(type, probability));
		((EditorGameBoard)Match3Manager.Instance.GameBoard).SaveItemExplosionData(SelectItemDialog.GetValue(m_ItemExplosionChanceInputField), SelectItemDialog.GetValue(m_MaxItemExplosionCountInputField), itemExplosions);
		CloseDialog();
	}

	private void CloseDialog()
	{
		Destroy(gameObject);
	}
}
