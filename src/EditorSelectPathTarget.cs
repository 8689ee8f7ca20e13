using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Слот цели пути в SelectPathTargetDialog: one target type; a click makes it the only active slot.
/// The slot of the board's current target starts active.
/// </summary>
public class EditorSelectPathTarget : MonoBehaviour, IPointerClickHandler
{
	[Tooltip("Тип цели пути, устанавливаем в редакторе")]
	[SerializeField]
	private PathTargetType m_PathTargetType;

	public PathTargetType PathTargetType
	{
		get { return m_PathTargetType; }
	}

	public bool Active { get; private set; }

	private void Start()
	{
		if (Match3Manager.Instance.GameBoard.PathTargetType == m_PathTargetType)
		{
			Activate();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		GetComponentInParent<SelectPathTargetDialog>().DeactivateAllSlots();
		Activate();
	}

	private void Activate()
	{
		Active = true;
		GetComponent<Image>().color = Color.green;
	}

	public void Deactivate()
	{
		Active = false;
		GetComponent<Image>().color = Color.white;
	}
}
