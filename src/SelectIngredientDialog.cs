/*
 * Edits the editor board's ingredient spawn settings. Initialization copies the board's chance,
 * maximum count and spawn list into the fields and toggles. SaveIngredients runs from the confirm
 * button or Return, writes all three back to the board in one call and destroys the dialog. Start
 * only places the dialog on the canvas, so whoever creates it must call Initialization before its
 * buttons do anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Диалог выбора ингредиентов, их вероятности, шанса и максимума на поле. Slots as in
/// SelectItemDialog: a Toggle named after the ingredient's ItemType with an InputField under it.
/// </summary>
public class SelectIngredientDialog : MonoBehaviour
{
	[Tooltip("Ссылка на кнопку подтверждения")]
	[SerializeField]
	private Button m_ConfirmButton;
	[Tooltip("Ссылка на кнопку закрыть")]
	[SerializeField]
	private Button m_CloseButton;
	[Tooltip("Поле ввода шанса появления ингредиента")]
	[SerializeField]
	private InputField m_IngredientChanceInputField;
	[Tooltip("Поле ввода максимума ингредиентов на поле")]
	[SerializeField]
	private InputField m_MaxIngredientCountInputField;
	[Tooltip("Ссылка на панель ингредиентов")]
	[SerializeField]
	private Transform m_IngredientPanel;

	private void Start()
	{
		name = "SelectIngredientDialog";
		// Moves under the first Canvas found and resets size, scale and position; SetAsLastSibling
		// then draws it above the canvas's other children.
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
			SaveIngredients();
		}
	}

	public void Initialization()
	{
		m_ConfirmButton.onClick.AddListener(SaveIngredients);
		m_CloseButton.onClick.AddListener(CloseDialog);

		EditorGameBoard gameBoard = (EditorGameBoard)Match3Manager.Instance.GameBoard;
		m_IngredientChanceInputField.text = gameBoard.IngredientChance.ToString();
		m_MaxIngredientCountInputField.text = gameBoard.MaxIngredientCount.ToString();
		List<IngredientProbabilityData> ingredients = gameBoard.GetListSpawnIngredients();
		// A slot named after no listed ingredient gets null, so its toggle turns off and its field
		// shows 0. A listed one with probability 25 is toggled on with 25.
		SelectItemDialog.ShowSlots(m_IngredientPanel, type => ingredients.Find(d => d.type.ToString() == type)?.probability);
	}

	private void SaveIngredients()
	{
		// Only toggled slots reach the list. The chance and maximum fields count as 0 when empty
		// or not a number.
		List<IngredientProbabilityData> ingredients = SelectItemDialog.ReadSlots(m_IngredientPanel, (type, probability) => new IngredientProbabilityData(type, probability));
		((EditorGameBoard)Match3Manager.Instance.GameBoard).SaveIngredientsData(SelectItemDialog.GetValue(m_IngredientChanceInputField), SelectItemDialog.GetValue(m_MaxIngredientCountInputField), ingredients);
		CloseDialog();
	}

	private void CloseDialog()
	{
		Destroy(gameObject);
	}
}
