using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First visit of the planet map: the Play button is hidden until the screen has faded in, then it
/// comes back with a hand pointing at it; the first press of Play ends the tutorial for good.
/// </summary>
public class TutorialPlanets : MonoBehaviour
{
	[SerializeField]
	private GameObject m_Hand;

	private Button ButtonStart
	{
		get { return GetComponent<ViewControllerPlanets>().OpenLocationButton; }
	}

	public GameObject GetBtnStartGameobject
	{
		get { return ButtonStart.gameObject; }
	}

	public void Step_1()
	{
		GetBtnStartGameobject.SetActive(true);
		m_Hand.transform.position = GetBtnStartGameobject.transform.position;
		m_Hand.SetActive(true);
		ButtonStart.onClick.AddListener(FinishTutorial);
	}

	private void FinishTutorial()
	{
		ButtonStart.onClick.RemoveListener(FinishTutorial);
		m_Hand.SetActive(false);
		PlayerPrefsRequest.SetBool(PlayerPlanetState.Flag_ExecutedTutorial_Planets.ToString(), true);
	}
}
