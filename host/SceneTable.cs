using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RenderHeads.Media.AVProVideo;
using UnityEngine;

/// <summary>
/// Registers the scenes of Scenes.txt (their root objects, as prefab-file lines) with the engine
/// stand-in; what a scene wires beyond fields (event listeners) is done after its roots are built.
/// </summary>
public static class SceneTable
{
	public const string FIRST_SCENE = "StartGame";

	static readonly Dictionary<string, Action<List<GameObject>>> WIRING = new Dictionary<string, Action<List<GameObject>>>
	{
		{ "Intro1", roots => WireVideo(roots[0], roots[0].GetComponent<ViewIntro1>().OnVideoEvent) },
		{ "Intro2", roots => WireVideo(roots[0], roots[0].GetComponent<ViewIntro2>().OnVideoEvent) },
		{ "Match3Editor", roots => LoadGameData() },
		{ "Location_01_01", roots => WireButton(roots, "ButtonOptions", () => UnityPoolManager.Instance.Pop(LoadWindowManager.eWindowNameInLocation.WindowOptions)) },
	};

	public static void Register()
	{
		string scene = null;
		List<string> roots = null;
		foreach (string raw in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Scenes.txt")).Append("[]"))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			if (line.StartsWith(";"))
			{
				roots[roots.Count - 1] += line;
				continue;
			}
			if (!line.StartsWith("["))
			{
				roots.Add(line);
				continue;
			}
			if (scene != null)
			{
				string[] built = roots.ToArray();
				WIRING.TryGetValue(scene, out Action<List<GameObject>> wire);
				StubEngine.RegisterScene(scene, () => Build(built, wire));
			}
			scene = line.Trim('[', ']');
			roots = new List<string>();
		}
	}

	/// <summary>The roots are filled while inactive, then woken together, as Unity loads a scene.</summary>
	static void Build(string[] roots, Action<List<GameObject>> wire)
	{
		List<GameObject> built = roots.Select(root => StubEngine.CreateObject(Inactive(root))).ToList();
		wire?.Invoke(built);
		foreach (GameObject go in built)
			go.SetActive(true);
	}

	static string Inactive(string root)
	{
		int end = (root + ";").IndexOf(';');
		return root.Substring(0, end) + ", active=false" + root.Substring(end);
	}

	/// <summary>A scene button whose onClick the inspector set to open a window.</summary>
	static void WireButton(List<GameObject> roots, string name, UnityEngine.Events.UnityAction onClick)
	{
		roots.Find(root => root.name == name).GetComponent<UnityEngine.UI.Button>().onClick.AddListener(onClick);
	}

	/// <summary>The level editor runs in a project where the game has been played: its data loaded as the
	/// loading screen loads it (databases, profile, language), which an editor play-test of a level needs.</summary>
	static void LoadGameData()
	{
		DataExtractor.Instance.SQLiteDBConnectorGameDB.Connect();
		DataExtractor.Instance.SQLiteDBConnectorUserDB.Connect();
		Profile.LoadAllDataProfileModel();
		Localization.SetLocalizationSettings(true);
	}

	/// <summary>The intro's MediaPlayer reports its events to the view, as the scene's inspector set it.</summary>
	static void WireVideo(GameObject intro, Action<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode> onVideoEvent)
	{
		intro.GetComponentInChildren<MediaPlayer>(true).Events.AddListener(onVideoEvent);
	}
}
