using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Back button of the Three Steps map: returns to the location.
/// </summary>
public class ViewButtonBackToLocation : MonoBehaviour
{
	[SerializeField]
	private Button m_ButtonBack;

	private void Start()
	{
		m_ButtonBack.onClick.AddListener(OnBack);
	}

	private void OnBack()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
		GameManager.Instance.LoadSceneManager(LoadWindowManager.eNameScene.Location_01_01);
	}
}
