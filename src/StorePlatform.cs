/// <summary>
/// Store the build is made for; CAFE_BAZAAR switches texts and art to the Persian edition.
/// </summary>
public enum StorePlatform
{
	STANDALONE,
	CAFE_BAZAAR
}
