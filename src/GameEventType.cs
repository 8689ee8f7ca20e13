/// <summary>
/// Kinds of game event: king shells, three steps or marathon, with NONE for no event.
/// </summary>
public enum GameEventType
{
    NONE,
    KING_SHELLS,
    THREE_STEPS,
    MARATHON
}
