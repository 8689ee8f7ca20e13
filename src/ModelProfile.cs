namespace Model
{
	/// <summary>
	/// The single row of the user DB table profile.
	/// </summary>
	public class ModelProfile
	{
		public string local_name_user;
		public int soft_currency_count;
		public int head_currency_count;
		public int life_count;
		public int current_level;
		public int count_session;
		public string last_time_enter_game;
		public string language_localization;
		public string name_current_font;
		public bool already_connected_facebook;
	}
}
