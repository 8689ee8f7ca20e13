/// <summary>
/// Timer types of the time_control table; time_last_activity_in_ is followed by a location name.
/// </summary>
public enum eTimerControlType
{
	time_game_event_none,
	time_game_event_king_shells,
	time_game_event_three_steps,
	time_game_event_marathon,
	time_game_event_delay_none,
	time_game_event_delay_king_shells,
	time_game_event_delay_three_steps,
	time_game_event_delay_marathon,
	time_last_activity_in_
}
