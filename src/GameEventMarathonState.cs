/// <summary>
/// Steps of a marathon event, from NONE through start, time-over and cup preparation.
/// </summary>
public enum GameEventMarathonState
{
    NONE,
    PRE_MARATHON_START,
    TIME_IS_OVER,
    PRE_MARATHON_OVER,
    PREPARE_START_MARATHON,
    START_MARATHON,
    MARATHON_TIME_IS_OVER,
    PREPARE_CUP
}
