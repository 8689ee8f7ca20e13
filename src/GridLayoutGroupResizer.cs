/*
 * Sets the cell size of the GridLayoutGroup on this object from its grandparent's rect, on Start
 * and again on every inspector change.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridLayoutGroupResizer : MonoBehaviour
{
	public Vector2 m_Multipler;

	void Start()
	{
		Resize();
	}

	void Resize()
	{
		var parent = transform.parent.GetComponent<RectTransform>();
		// rect.x and rect.y are the rect's lower-left corner relative to its pivot, so a centred
		// 400-wide grandparent gives x = -200, and a multiplier of 0.5 gives cells 100 wide.
		GetComponent<GridLayoutGroup>().cellSize = new Vector3(Mathf.Abs((parent.parent as RectTransform).rect.x * m_Multipler.x), 
																Mathf.Abs((parent.parent as RectTransform).rect.y * m_Multipler.y));
	}

	void OnValidate()
	{
		Resize();
	}
}
