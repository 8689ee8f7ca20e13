using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The present of the episode-end window: each tap on it reveals the next prize.
/// </summary>
public class ViewPresent : MonoBehaviour, IPointerClickHandler
{
	[SerializeField]
	private ViewWindowEpisodeEnd _viewWindowEpisodeEnd;

	public ViewPresent()
	{
	}

	public void StartMovePressentAnimation()
	{
		// Does nothing when no end window is assigned.
		if (this._viewWindowEpisodeEnd!= null)
		{
			this._viewWindowEpisodeEnd.Set();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		StartMovePressentAnimation();
	}
}
