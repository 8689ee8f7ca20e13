/// <summary>
/// Build flavour switch with two values: Release and Development.
/// </summary>
public enum GameVersion
{
    Release,
    Development
}
