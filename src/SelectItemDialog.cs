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
		foreach (Toggle slot in m_ItemPanel.GetComponentsInChildren<Toggle>(true))
		{
			ItemProbabilityData data = items.Find(d => d.type.ToString() == slot.name);
			slot.isOn = data != null;
			slot.GetComponentInChildren<InputField>(true).text = data != null ? data.probability.ToString() : "0";
		}
	}

	private void SaveItems()
	{
		List<ItemProbabilityData> items = new List<ItemProbabilityData>();
		foreach (Toggle slot in m_ItemPanel.GetComponentsInChildren<Toggle>(true))
		{
			if (slot.isOn)
				items.Add(new ItemProbabilityData((ItemType)Enum.Parse(typeof(ItemType), slot.name), GetValue(slot.GetComponentInChildren<InputField>(true))));
		}
		((EditorGameBoard)Match3Manager.Instance.GameBoard).SaveItemProbabilityData(items);
		CloseDialog();
	}

	// Empty or non-numeric text counts as 0.
	private static int GetValue(InputField inputField)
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
