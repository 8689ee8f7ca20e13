/// <summary>
/// Level difficulty, with two values: normal and hard.
/// </summary>
public enum LevelDifficultType
{
    LEVEL_DIFFICULT_NORMAL,
    LEVEL_DIFFICULT_HARD,
}
