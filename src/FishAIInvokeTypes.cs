/// <summary>
/// Commands a story sends to a fish through IInvokableFromAction.Invokeable.
/// </summary>
public static class FishAIInvokeTypes
{
	public const string GoAwayFromLocation = "GoAwayFromLocation";
	public const string ReturnToLocation = "ReturnToLocation";
}
