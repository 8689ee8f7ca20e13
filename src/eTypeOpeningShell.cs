namespace Model
{
	/// <summary>
	/// How a shell reward was earned: a free attempt, one for watching ads, or a bought one.
	/// </summary>
	public enum eTypeOpeningShell
	{
		free,
		ads,
		purchase
	}
}
