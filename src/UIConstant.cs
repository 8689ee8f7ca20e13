/*
 * Fixed colours as static readonly values with red, green and blue in the 0 to 1 range and alpha
 * 1: text colours paired with outlines, and outlines picked by level difficulty.
 */
using UnityEngine;

/// <summary>
/// Text and outline colours shared by the windows.
/// </summary>
public static class UIConstant
{
	public static readonly Color COLOR_WHITE_TEXT = new Color(1f, 1f, 1f, 1f);
	public static readonly Color COLOR_RED_TEXT = new Color(0.9f, 0.2f, 0.2f, 1f);
	public static readonly Color COLOR_BLUE_OUTLINE_FOR_WHITE_TEXT = new Color(0.1f, 0.3f, 0.6f, 1f);
	public static readonly Color COLOR_RED_OUTLINE_FOR_RED_TEXT = new Color(0.45f, 0.05f, 0.05f, 1f);

	/// <summary>
	/// The normal header outline has the same values as the blue outline for white text, 0.1, 0.3
	/// and 0.6.
	/// </summary>
	public static readonly Color COLOR_OULINE_WINDOW_HEADER_LEVEL_DIFFICULT_NORMAL = new Color(0.1f, 0.3f, 0.6f, 1f);
	public static readonly Color COLOR_OULINE_WINDOW_HEADER_LEVEL_DIFFICULT_HARD = new Color(0.5f, 0.1f, 0.4f, 1f);
	/// <summary>
	/// Each goal outline is its header outline with red, green and blue raised by 0.05, so 0.1
	/// becomes 0.15 and 0.5 becomes 0.55.
	/// </summary>
	public static readonly Color COLOR_OULINE_WINDOW_GOAL_AND_PREWIN_CONDITION_LEVEL_DIFFICULT_NORMAL = new Color(0.15f, 0.35f, 0.65f, 1f);
	public static readonly Color COLOR_OULINE_WINDOW_GOAL_AND_PREWIN_CONDITION_LEVEL_DIFFICULT_HARD = new Color(0.55f, 0.15f, 0.45f, 1f);
}
