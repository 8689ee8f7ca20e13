using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Диалог выбора айтемов и их вероятности выпадения. The panel holds one Toggle per item, named
/// after its ItemType, with the probability in an InputField under it; toggled items are saved.
/// </summary>
public class SelectItemDialog : MonoBehaviour
{
	[Tooltip("Ссылка на кнопку подтверждения")]
	[SerializeField]
	private Button m_ConfirmButton;
	[Tooltip("Ссылка на кнопку закрыть")]
	[SerializeField]
	private Button m_CloseButton;
	[Tooltip("Ссылка на панель айтемов")]
	[SerializeField]
	private Transform m_ItemPanel;

	private void Start()
	{
		name = "SelectItemDialog";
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
			SaveItems();
		}
	}

	public void Initialization()
	{
		m_ConfirmButton.onClick.AddListener(SaveItems);
		m_CloseButton.onClick.AddListener(CloseDialog);

		List<ItemProbabilityData> items = ((EditorGameBoard)Match3Manager.Instance.GameBoard).GetListSpawnItems();
		ShowSlots(m_ItemPanel, type => items.Find(d => d.type.ToString() == type)?.probability);
	}

	private void SaveItems()
	{
		((EditorGameBoard)Match3Manager.Instance.GameBoard).SaveItemProbabilityData(ReadSlots(m_ItemPanel, (type, probability) => new ItemProbabilityData(type, probability)));
		CloseDialog();
	}

	// The slots of the item, ingredient and explosion dialogs: a toggle is on for each type the board spawns.
	internal static void ShowSlots(Transform panel, Func<string, int?> probability)
	{
		foreach (Toggle slot in panel.GetComponentsInChildren<Toggle>(true))
		{
			int? value = probability(slot.name);
			slot.isOn = value != null;
			slot.GetComponentInChildren<InputField>(true).text = (value ?? 0).ToString();
		}
	}

	internal static List<T> ReadSlots<T>(Transform panel, Func<ItemType, int, T> make)
	{
		List<T> list = new List<T>();
		foreach (Toggle slot in panel.GetComponentsInChildren<Toggle>(true))
		{
			if (slot.isOn)
				list.Add(make((ItemType)Enum.Parse(typeof(ItemType), slot.name), GetValue(slot.GetComponentInChildren<InputField>(true))));
		}
		return list;
	}

	// Empty or non-numeric text counts as 0.
	internal static int GetValue(InputField inputField)
	{
		int value;
		int.TryParse(inputField.text, out value);
		return value;
	}

	private void CloseDialog()
	{
		Destroy(gameObject);
	}
}
