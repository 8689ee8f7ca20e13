/// <summary>
/// Ranks marathon cups from stone, valued zero, through bronze, silver, gold and emerald.
/// </summary>
public enum GameEventMarathonCup
{
    MARATHON_CUP_STONE = 0,
    MARATHON_CUP_BRONZE,
    MARATHON_CUP_SILVER,
    MARATHON_CUP_GOLD,
    MARATHON_CUP_EMERALD,
}
