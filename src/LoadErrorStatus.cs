/// <summary>
/// Reasons an ad load can fail, from no internet to an ad unit that is not ready.
/// </summary>
public enum LoadErrorStatus
{
    NO_INTERNET_ACCSSES,
    BAD_TOKEN_USED,
    AD_UNIT_DISABLED,
    AD_UNIT_NOT_FOUND,
    INTERNAL_ERROR,

    NO_AD_READY,
    AD_UNIT_NOT_READY,
}
