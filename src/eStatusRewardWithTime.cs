/// <summary>
/// passive waits in the queue; activate is the chest whose timer runs.
/// </summary>
public enum eStatusRewardWithTime
{
	passive,
	activate
}
