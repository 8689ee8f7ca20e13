// Stand-in for the Engine.VFX effects library's namespace (Engine.VFX): imported by the game, nothing of it used.
namespace Engine.VFX
{
	// A type is needed for the namespace to exist for the game's assembly; the game uses nothing from it.
	internal static class Placeholder
	{
	}
}
