/*
 * Reads and writes the single profile row with id 1 in the user DB, mapping each column by
 * position to a ModelProfile field. Loading builds a new object on each call, updating writes
 * every field back, and the reset replaces the stored values with fixed starting ones.
 */
using Model;

/// <summary>
/// The profile is row 1 of the user DB table profile.
/// </summary>
public class SQLiteProfileRequestStrategy : IProfileRequestStrategy
{
	public ModelProfile LoadUserProfile()
	{
		// The indexes read below must follow the column order of this select.
		IDBQuery query = DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(
			"select local_name_user, soft_currency_count, head_currency_count, life_count, current_level, count_session, " +
			"last_time_enter_game, language_localization, name_current_font, already_connected_facebook from profile where id = 1");

		// Stays null when the table has no row with id 1.
		ModelProfile profile = null;
		if (query.Read())
		{
			profile = new ModelProfile();
			profile.local_name_user = query.GetString(0);
			profile.soft_currency_count = query.GetInt32(1);
			profile.head_currency_count = query.GetInt32(2);
			profile.life_count = query.GetInt32(3);
			profile.current_level = query.GetInt32(4);
			profile.count_session = query.GetInt32(5);
			profile.last_time_enter_game = query.GetString(6);
			profile.language_localization = query.GetString(7);
			profile.name_current_font = query.GetString(8);
			// Only 1 reads as true; any other stored value reads as false.
			profile.already_connected_facebook = query.GetInt32(9) == 1;
		}

		query.Close();
		return profile;
	}

	public void UpdateUserProfile(ModelProfile profileModel)
	{
		// This is an update only, so nothing is written when row 1 is absent; the bool is stored
		// as 1 or 0 to match how LoadUserProfile reads it.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(
			"update profile set local_name_user = @name, soft_currency_count = @soft, head_currency_count = @hard, life_count = @life, " +
			"current_level = @level, count_session = @sessions, last_time_enter_game = @lastTime, language_localization = @language, " +
			"name_current_font = @font, already_connected_facebook = @facebook where id = 1",
			("@name", profileModel.local_name_user), ("@soft", profileModel.soft_currency_count), ("@hard", profileModel.head_currency_count),
			("@life", profileModel.life_count), ("@level", profileModel.current_level), ("@sessions", profileModel.count_session),
			("@lastTime", profileModel.last_time_enter_game), ("@language", profileModel.language_localization),
			("@font", profileModel.name_current_font), ("@facebook", profileModel.already_connected_facebook ? 1 : 0)).CloseAndSync();
	}

	/// <summary>
	/// Back to the values a new player starts with (the same as the shipped user DB).
	/// </summary>
	public void ResetUserProfile()
	{
		// name_current_font is not in this list and keeps its stored value; the text columns that
		// are listed become empty strings.
		DataExtractor.Instance.SQLiteDBConnectorUserDB.PerformRequest(
			"update profile set local_name_user = '', soft_currency_count = 500, head_currency_count = 50, life_count = 5, current_level = 1, " +
			"count_session = 0, last_time_enter_game = '', language_localization = '', already_connected_facebook = 0 where id = 1").CloseAndSync();
	}
}
