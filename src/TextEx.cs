using UnityEngine.UI;

/// <summary>
/// Sets a Text's string; with wrapping asked for, the "\n" written in localization values become line breaks.
/// </summary>
public static class TextEx
{
	public static void SetTextAndWrap(this Text text, string value, bool isShouldWrap = false, bool isShouldWrapForIran = false)
	{
		if (value != null && (isShouldWrap || isShouldWrapForIran))
		{
			value = value.Replace("\\n", "\n");
		}
		text.text = value;
	}
}
