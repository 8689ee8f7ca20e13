/// <summary>
/// Kind of the Animator parameter an AnimationEventData sets.
/// </summary>
public enum AnimatorParameterType
{
	Boolean,
	Float,
	Integer,
	Trigger
}
