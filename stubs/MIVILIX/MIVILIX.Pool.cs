// Stand-in for MIVILIX's pool namespace (MIVILIX.Pool): imported by the game, nothing of it used.
namespace MIVILIX.Pool
{
	// A type is needed for the namespace to exist for the game's assembly; the game uses nothing from it.
	internal static class Placeholder
	{
	}
}
