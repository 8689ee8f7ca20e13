/*
 * The runtime platforms listed: the Windows editor and WebGL.
 */
namespace World
{
	public enum eRuntimePlatform
	{
		WINDOWS_EDITOR,
		WebGL
	}
}
