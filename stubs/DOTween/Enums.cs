// Stand-in for DOTween's LoopType, PathType, PathMode, RotateMode and AxisConstraint enums (DG.Tweening): the values the game uses.
namespace DG.Tweening
{
	public enum LoopType
	{
		Restart
	}

	public enum PathType
	{
		Linear, CatmullRom
	}

	public enum PathMode
	{
		Ignore, Full3D, TopDown2D
	}

	public enum RotateMode
	{
		Fast
	}

	public enum AxisConstraint
	{
		None
	}
}
