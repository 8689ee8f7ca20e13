/*
 * Reads and writes keyed settings through one SQLitePlayerPrefsRequestStrategy that every call
 * shares. Bool, int and string access and the key deletion calls all forward unchanged to it. Only
 * the bool and string types have setters here.
 */
using System.Collections.Generic;
using Model;

/// <summary>
/// Static facade over the settings kept in the user DB.
/// </summary>
public static class PlayerPrefsRequest
{
	/// <summary>
	/// The strategy is created by the static initializer and is never replaced.
	/// </summary>
	static IPlayerPrefsRequestStrategy strategy = new SQLitePlayerPrefsRequestStrategy();

	public static bool ContainsKey(string key)
	{
		return strategy.ContainsKey(key);
	}

	public static bool GetBool(string key)
	{
		return strategy.GetBool(key);
	}

	public static void SetBool(string key, bool value)
	{
		strategy.SetBool(key, value);
	}

	public static int GetInt(string key)
	{
		return strategy.GetInt(key);
	}

	public static string GetString(string key)
	{
		return strategy.GetString(key);
	}

	public static void SetString(string key, string value)
	{
		strategy.SetString(key, value);
	}

	public static void DeletePlayerPrefs(string key)
	{
		strategy.DeletePlayerPrefs(key);
	}

	public static void ResetAllPlayerPrefs()
	{
		strategy.ResetAllPlayerPrefs();
	}

	public static List<ModelPlayerPrefs> GetAllPlayerPrefs()
	{
		return strategy.GetAllPlayerPrefs();
	}
}
