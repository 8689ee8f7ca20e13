/// <summary>
/// The point of the tutorial text window that sits on its given position.
/// </summary>
public enum UIPivot
{
	UI_PIVOT_CENTER,
	UI_PIVOT_CENTER_BOTTOM,
	UI_PIVOT_CENTER_TOP,
	UI_PIVOT_CENTER_LEFT,
	UI_PIVOT_CENTER_RIGTH,
	UI_PIVOT_TOP_LEFT,
	UI_PIVOT_TOP_RIGTH,
	UI_PIVOT_BOTTOM_LEFT,
	UI_PIVOT_BOTTOM_RIGTH
}
