using UnityEngine;

/// <summary>
/// Sits on a tutorial cut-out and says whether a click on it may pass to what lies below.
/// </summary>
public class TutorialRaycastTranslator : MonoBehaviour
{
	private bool m_IsClickable;

	public void SetIsClickable(bool isClickable)
	{
		m_IsClickable = isClickable;
	}
}
