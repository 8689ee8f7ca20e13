// Stand-in for the PersianParser library's namespace (PersianParser): imported by the game, nothing of it used.
namespace PersianParser
{
	// A type is needed for the namespace to exist for the game's assembly; the game uses nothing from it.
	internal static class Placeholder
	{
	}
}
