// Stand-in for TeamUtility's InputManager namespace (TeamUtility.IO): imported by the game, nothing of it used.
namespace TeamUtility.IO
{
	// A type is needed for the namespace to exist for the game's assembly; the game uses nothing from it.
	internal static class Placeholder
	{
	}
}
