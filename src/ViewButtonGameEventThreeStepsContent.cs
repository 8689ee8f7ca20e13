using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Location button of the Three Steps event: shown while the event runs, it opens the event map.
/// </summary>
public class ViewButtonGameEventThreeStepsContent : MonoBehaviour
{
	[SerializeField]
	private Button m_ButtonOpenGameEvent;

	[SerializeField]
	private GameObject m_Content;

	private void Start()
	{
		m_ButtonOpenGameEvent.onClick.AddListener(OnOpenGameEvent);
	}

	private void Update()
	{
		m_Content.SetActive(GameEventManager.Instance.IsGameEventActive(GameEventType.THREE_STEPS));
	}

	private void OnOpenGameEvent()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
		GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.GameEventThreeSteps);
	}
}
