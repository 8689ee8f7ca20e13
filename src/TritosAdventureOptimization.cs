using World;

/// <summary>
/// Platform switches for memory use: whether scenes keep the location and match-3 data cached.
/// </summary>
public static class TritosAdventureOptimization
{
	/// <summary>
	/// Whether a debug console already exists; while false the GameManager creates one in development builds.
	/// </summary>
	public static bool isDebugConsoleExist;

	/// <summary>
	/// Desktop keeps the location manager and pools between scenes; the browser build frees them.
	/// </summary>
	public static bool IsOpmimizationNeedCache()
	{
		return GameManager.GetPlatform != eRuntimePlatform.WebGL;
	}
}
