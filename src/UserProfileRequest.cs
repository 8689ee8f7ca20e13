/*
 * Sends each profile load, save and reset call to one shared strategy.
 */
using Model;

/// <summary>
/// Static facade over the saved profile.
/// </summary>
public static class UserProfileRequest
{
	/// <summary>
	/// Set once at type load and used by all three calls.
	/// </summary>
	static IProfileRequestStrategy strategy = new SQLiteProfileRequestStrategy();

	public static ModelProfile LoadUserProfile()
	{
		return strategy.LoadUserProfile();
	}

	public static void UpdateProfile(ModelProfile profileModel)
	{
		strategy.UpdateUserProfile(profileModel);
	}

	public static void ResetUserProfile()
	{
		strategy.ResetUserProfile();
	}
}
