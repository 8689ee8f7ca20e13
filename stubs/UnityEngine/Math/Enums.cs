// Stand-in for UnityEngine.Space, ForceMode and ForceMode2D (Unity engine).
namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public enum ForceMode2D
	{
		Force,
		Impulse
	}
}
