/// <summary>
/// Animator triggers shared by the location's characters; Unique stands for a character's own
/// parameter (an AnimationEventData), None for no animation.
/// </summary>
public enum eAnimatorTriggers
{
	None,
	IdleLocation,
	SwimLocation,
	Talk,
	Unique
}
