// Stand-in for the FenvoVan library's namespace (FenvoVan): imported by the game, nothing of it used.
namespace FenvoVan
{
	// A type is needed for the namespace to exist for the game's assembly; the game uses nothing from it.
	internal static class Placeholder
	{
	}
}
