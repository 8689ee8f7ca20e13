/*
 * Hides the name window's placeholder as soon as the pointer goes down on this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WindowEnterPlayerNameInputFieldScript : MonoBehaviour, IPointerDownHandler
{
	[SerializeField]
	private ViewWindowEnterPlayerName viewWindowEnterPlayerName;

	public void OnPointerDown(PointerEventData eventData)
	{
		this.viewWindowEnterPlayerName.HidePlaceholder();
	}
}
