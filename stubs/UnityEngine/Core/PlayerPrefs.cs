// Stand-in for UnityEngine.PlayerPrefs (Unity engine): ints and strings saved to PlayerPrefs.json under persistentDataPath on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private sealed class Store
		{
			public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
		}

		private static Store s_Store;
		private static string s_File;

		// Read again whenever persistentDataPath names another folder (a new run).
		private static Store Data
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (s_Store == null || file != s_File)
				{
					s_File = file;
					s_Store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
				}
				return s_Store;
			}
		}

		private static void Save()
		{
			File.WriteAllText(s_File, JsonSerializer.Serialize(s_Store));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue;
		}

		public static string GetString(string key)
		{
			return Data.Strings.TryGetValue(key, out string v) ? v : "";
		}

		public static void SetInt(string key, int value)
		{
			Data.Strings.Remove(key);
			s_Store.Ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Data.Ints.Remove(key);
			s_Store.Strings[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Data.Ints.Clear();
			s_Store.Strings.Clear();
			Save();
		}
	}
}
