namespace World
{
	/// <summary>
	/// Holds whether the game's own cursor is shown instead of the system one.
	/// </summary>
	public static class MouseCursorVisualizer
	{
		public static bool ShowCursor { get; set; }
	}
}
