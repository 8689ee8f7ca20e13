using System;

/// <summary>
/// Prepares the user DB on the first start (again after a progress reset): the profile gets the
/// time of the first entry, and a DB flag marks the preparation as done.
/// </summary>
public class DatabasePreparationScript
{
	private const string FLAG_PREPARED = "Flag_PreparedDatabaseForFirstTime";

	public void IfNecessaryPrepareDatabaseForFirstTime()
	{
		if (PlayerPrefsRequest.GetBool(FLAG_PREPARED))
			return;

		Profile.Setlast_time_enter_game(DateTime.Now.ToString());
		PlayerPrefsRequest.SetBool(FLAG_PREPARED, true);
	}
}
