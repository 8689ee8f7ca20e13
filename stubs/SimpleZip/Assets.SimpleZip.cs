// Stand-in for the SimpleZip asset's namespace (Assets.SimpleZip): imported by the game, nothing of it used.
namespace Assets.SimpleZip
{
	// A type is needed for the namespace to exist for the game's assembly; the game uses nothing from it.
	internal static class Placeholder
	{
	}
}
