using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the time left of a game event (scene object, e.g. the Three Steps map and its button).
/// </summary>
public class ViewGameEventTimer : MonoBehaviour
{
	[SerializeField]
	private GameEventType m_GameEventType = GameEventType.THREE_STEPS;

	[SerializeField]
	private Text m_TextTimer;

	private void Update()
	{
		TextEx.SetTextAndWrap(m_TextTimer, GameEventManager.Instance.GetTimerText(m_GameEventType), false, Localization.IsIranStore());
	}
}
