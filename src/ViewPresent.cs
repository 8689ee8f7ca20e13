using UnityEngine;

public class ViewPresent : MonoBehaviour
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
}
