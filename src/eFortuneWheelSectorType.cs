/*
 * Kinds of fortune wheel sector: an ordinary one or the jackpot.
 */
namespace Model
{
	public enum eFortuneWheelSectorType
	{
		simple,
		jackpot
	}
}
