/*
 * Saves and reads string settings in Unity PlayerPrefs, using each enum member's name as the key,
 * so renaming a member orphans its stored value.
 */
using UnityEngine;


public static class PlayerPrefsControll
{
    public enum ePlayerPrefsStringKey
    {

        localization_language,

    }

    public static void SetStringValuePleyerPrefs(ePlayerPrefsStringKey key, string value)
    {
        PlayerPrefs.SetString(key.ToString(), value);
    }
    public static string GetStringValuePleyerPrefs(ePlayerPrefsStringKey key)
    {
        string result = PlayerPrefs.GetString(key.ToString());
        return PlayerPrefs.GetString(key.ToString());
    }

}
