/// <summary>
/// Names the four kinds of cover: ice, lock, traveler and occupant.
/// </summary>
public enum CoverType
{
    COVER_ICE,
    COVER_LOCK,
    COVER_TRAVELER,
    COVER_OCCUPANT,
}
