// Stand-in for the crass utility library's namespace (crass): imported by the game, nothing of it used.
namespace crass
{
	// A type is needed for the namespace to exist for the game's assembly; the game uses nothing from it.
	internal static class Placeholder
	{
	}
}
