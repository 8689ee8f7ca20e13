using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a fresh data folder, and plays it with the host's commands.</summary>
public class Play : IDisposable
{
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "match3-test-" + Guid.NewGuid().ToString("N"));
	public GameHost Host;

	public Play(string scene = null)
	{
		Start(scene);
	}

	/// <summary>Starts the program again on the same data folder.</summary>
	public void Start(string scene = null)
	{
		// A new program starts with the game's statics fresh: no objects of a location left open, no story chain pending,
		// no music track remembered (the reroll that avoids repeating it draws from the seeded Random).
		ObjectsManager.m_commonListGameObject.Clear();
		NodeInspector.DialogueNodes.EventAllComplate.onFinishEventChain = null;
		NodeInspector.DialogueNodes.EventAllComplate.onFinishTaskChain = null;
		LevelDescription.Instance = null;
		Match3TutorialManager.Instance.Destroy();
		SwapAI.Instance.Destroy();
		SimplePool.DestroyPool();
		typeof(AudioSystem.AudioPlayer).GetField("m_LastPlayedMusicFromList", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Host = new GameHost(DataPath, scene);
	}

	/// <summary>A player who has seen the intros and the planets tutorial presses Play and enters the location
	/// (with what <paramref name="before"/> stores first, once the databases are connected).</summary>
	public static Play InLocation(Action before = null)
	{
		Play play = new Play("GameLoading");
		play.Do("wait 3");
		play.SetDbFlag("Flag_ExecutedVideo_Intro2");
		play.SetDbFlag("Flag_ExecutedTutorial_Planets");
		before?.Invoke();
		play.Do("click buttonEnterGame", "wait 10");
		Assert.Equal("Location_01_01", play.Scene);
		return play;
	}

	public string Do(params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
			output += Host.Execute(command);
		return output;
	}

	/// <summary>In a level whose board is Level_1's (Level_1, Level_20, the event levels): the swap that lines up the three reds and wins.</summary>
	public void Win() => Do("down Cell(2,6)/Item(Clone)", "enter Cell(3,6)/Item(Clone)", "up Cell(3,6)/Item(Clone)", "wait 3");

	public string Scene => Do("scene");

	/// <summary>The open windows, in tree order.</summary>
	public static string Windows(Play play) => string.Join(",", play.Do("tree").Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Window") && !l.Contains("Controller")).Select(l => l.Split(' ')[0]));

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

	/// <summary>Points streamingAssetsPath at a copy in the data folder, for a test that writes level files there.</summary>
	public static void CopyStreamingAssets()
	{
		string copy = Path.Combine(Application.persistentDataPath, "StreamingAssets");
		foreach (string file in Directory.GetFiles(StubEngine.StreamingAssetsPath, "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(copy, Path.GetRelativePath(StubEngine.StreamingAssetsPath, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		StubEngine.StreamingAssetsPath = copy;
	}

	public void Dispose()
	{
		StubEngine.VideoLength = 2;
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
