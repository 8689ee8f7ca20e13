/// <summary>
/// Path directions: NONE, four straight directions, and eight two-part combinations such as
/// RIGHT_UP.
/// </summary>
public enum PathDirection
{
    NONE,
    RIGHT,
    LEFT,
    UP,
    DOWN,
    RIGHT_UP,
    RIGHT_DOWN,
    LEFT_UP,
    LEFT_DOWN,
    DOWN_RIGHT,
    DOWN_LEFT,
    UP_RIGHT,
    UP_LEFT,
}
