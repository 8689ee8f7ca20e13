using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One goal of the level in the HUD: its picture and count, and the check mark once it is met.
/// </summary>
public class ConditionViewMatch3HUDUI : MonoBehaviour
{
	public GameObject conditionGameObject;
	public Image imageCondition;
	public Text textCondition;
	[SerializeField] private GameObject m_CompleteGameObject;

	public VictoryType Type { get; set; }

	public void Reset()
	{
		m_CompleteGameObject.SetActive(false);
		textCondition.gameObject.SetActive(true);
	}

	public void ConditionComplete()
	{
		if (!m_CompleteGameObject.activeSelf)
		{
			WrapperUISound.Instance.PlaySound_M3HUDGoalComplete();
		}
		m_CompleteGameObject.SetActive(true);
		textCondition.gameObject.SetActive(false);
	}
}
