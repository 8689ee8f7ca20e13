/// <summary>
/// Animations of the path walker.
/// </summary>
public enum WalkerItemAnimDirection
{
	ANIM_INDLE,
	ANIM_LEFT,
	ANIM_RIGHT,
	ANIM_UP,
	ANIM_DOWN,
	ANIM_FIND_TARGET,
}
