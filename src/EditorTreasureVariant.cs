using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Слот варианта сокровища в редакторе: shows the variant's number and treasure count, and a click
/// makes its variant the one being edited. The active slot is green.
/// </summary>
public class EditorTreasureVariant : MonoBehaviour, IPointerClickHandler
{
	[Tooltip("Ссылка на текст номера варианта")]
	[SerializeField]
	private Text m_VariantNumberText;

	[Tooltip("Ссылка на текст количества сокровищ")]
	[SerializeField]
	private Text m_CountTreasureText;

	private int m_Variant;

	public void Init(int variant)
	{
		m_Variant = variant;
	}

	public void UpdateTreasureVariantNumber(int variant)
	{
		m_VariantNumberText.text = variant.ToString();
	}

	public void UpdateCountTreasure(int count)
	{
		m_CountTreasureText.text = count.ToString();
	}

	public void Activate()
	{
		GetComponent<Image>().color = Color.green;
	}

	public void Deactivate()
	{
		GetComponent<Image>().color = Color.white;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		Match3Editor.Instance.ActivateTreasureVariant(m_Variant);
	}
}
