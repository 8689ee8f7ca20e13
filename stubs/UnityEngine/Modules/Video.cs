// Stand-in for the UnityEngine.Video namespace (Unity engine): imported by the game, nothing of it used.
namespace UnityEngine.Video
{
	// A type is needed for the namespace to exist for the game's assembly; the game uses nothing from it.
	internal static class Placeholder
	{
	}
}
