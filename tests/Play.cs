using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a fresh data folder, and plays it with the host's commands.</summary>
public class Play : IDisposable
{
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "match3-test-" + Guid.NewGuid().ToString("N"));
	public GameHost Host;

	public Play(string scene = null, SystemLanguage language = SystemLanguage.English)
	{
		StubEngine.SystemLanguage = language;
		Start(scene);
	}

	/// <summary>Starts the program again on the same data folder.</summary>
	public void Start(string scene = null)
	{
		Host = new GameHost(DataPath, scene);
	}

	public string Do(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
			output += Host.Execute(command);
		return output;
	}

	public string Scene => Do("scene");

	public string Text(string name) => Host.Find(name).GetComponent<Text>().text;

	/// <summary>A preference the game keeps in the user DB, read through the game's own request.</summary>
	public bool DbFlag(string key)
	{
		DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect();
		return PlayerPrefsRequest.GetBool(key);
	}

	public void SetDbFlag(string key)
	{
		DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect();
		PlayerPrefsRequest.SetBool(key, true);
	}

	public void Dispose()
	{
		StubEngine.SystemLanguage = SystemLanguage.English;
		StubEngine.VideoLength = 2;
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
