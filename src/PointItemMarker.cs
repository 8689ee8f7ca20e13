/*
 * Moves one marker object between a picked cell and its home parent, showing it only while it is
 * attached to a cell.
 */
using UnityEngine;

/// <summary>
/// Marker shown on the item the player picked first.
/// </summary>
public class PointItemMarker : MonoBehaviour
{
	private Transform m_Parent;

	/// <summary>
	/// Init must run first. It stores the home parent and starts the marker hidden.
	/// </summary>
	public void Init(Transform parent)
	{
		m_Parent = parent;
		DeactivateMarkerPoint();
	}

	public void ActivateMarkerPoint(Transform cell)
	{
		transform.SetParent(cell);
		// The z position comes from the layer named PointItemMarker.
		transform.localPosition = new Vector3(0f, 0f, Match3Manager.GetZPositionByLayer(Layer.PointItemMarker.ToString()));
		gameObject.SetActive(true);
	}

	public void DeactivateMarkerPoint()
	{
		transform.SetParent(m_Parent);
		gameObject.SetActive(false);
	}
}
