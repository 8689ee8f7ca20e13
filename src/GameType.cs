/// <summary>
/// SWAP is 0 and is therefore the default when nothing is set.
/// </summary>
public enum GameType
{
    SWAP,       // the game you know
    CHAIN,      // another kind of game

    GAME_SWAP = SWAP
}
