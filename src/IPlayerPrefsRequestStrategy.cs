/*
 * Key-value preference store: check for a key, read a bool, int or string, write a bool or string,
 * delete one key, reset all, or list everything.
 */
using System.Collections.Generic;
using Model;

public interface IPlayerPrefsRequestStrategy
{
    bool ContainsKey(string key);

    bool GetBool(string key);
    void SetBool(string key, bool value);

    int GetInt(string key);

    string GetString(string key);
    void SetString(string key, string value);

    void DeletePlayerPrefs(string key);

    void ResetAllPlayerPrefs();

    List<ModelPlayerPrefs> GetAllPlayerPrefs();
}
