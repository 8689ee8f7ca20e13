using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button of the location UI that opens the debug level selector window.
/// </summary>
public class ViewButtonDebugLevelSelector : MonoBehaviour
{
	private void Start()
	{
		GetComponent<Button>().onClick.AddListener(OnClick);
	}

	private void OnClick()
	{
		WrapperUISound.Instance.PlaySound_ButtonClick();
		UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowDebugLevelSelector);
		(UnityPoolManager.Instance.GetBaseWindowObject<ViewWindowControllerBase>(LoadWindowManager.eWindowNameInLocation.WindowDebugLevelSelector).GetViewWindow() as ViewWindowDebugLevelSelector).buttonStartLevel = FindObjectOfType<ViewButtonStartLevel>().gameObject;
	}
}
