using System;
using System.Collections.Generic;
using System.Linq;
using RenderHeads.Media.AVProVideo;
using UnityEngine;

/// <summary>
/// What each scene's root objects hold, as the Unity project's scenes would have them, in build order.
/// A root is a prefab-file line ("Name: Type, Type{field=value}; Child/Path: Type", stubs/README.md);
/// what a scene wires beyond fields (event listeners) is done after the roots are built.
/// </summary>
public static class SceneTable
{
	public const string FIRST_SCENE = "StartGame";

	static readonly (string name, string[] roots, Action<GameObject> wire)[] SCENES =
	{
		("StartGame", new[] { "LogoCompany: ViewLogoCompany" }, null),
		("GameLoading", new[] { "SplashScreen: ViewSplashScreen{buttonEnterGame=EnterGame/buttonEnterGame, buttonPlayGameLogged=PlayGameLogged/buttonPlayGameLogged, buttonEnterFacebook=EnterFacebook/buttonEnterFacebook}; EnterGame/buttonEnterGame: Button; PlayGameLogged/buttonPlayGameLogged: Button; EnterFacebook/buttonEnterFacebook: Button" }, null),
		("Intro1", new[] { "Intro1: ViewIntro1{m_ViewVideoSubtitle=Subtitle}; Subtitle: ViewVideoSubtitle" }, go => WireVideo(go, go.GetComponent<ViewIntro1>().OnVideoEvent)),
		("Intro2", new[] { "Intro2: ViewIntro2{m_ViewVideoSubtitle=Subtitle}; Subtitle: ViewVideoSubtitle{m_VideoSubtitileLoaderIndex=1}" }, go => WireVideo(go, go.GetComponent<ViewIntro2>().OnVideoEvent)),
		("Planets", new[] { "Main Camera: Camera, tag=MainCamera", "Planets: ViewControllerPlanets" }, null),
		("Location_01_01", new[] { "Main Camera: Camera, tag=MainCamera" }, null),
		("Match3Scene", new[] { "Main Camera: Camera, tag=MainCamera", "Match3Manager: Match3Manager", "Match3Game: ViewMatch3Game" }, null),
		("GameEventThreeSteps", new[] { "Main Camera: Camera, tag=MainCamera", "GameEventThreeSteps: GameEventThreeStepsManager, ViewGameEventThreeSteps" }, null),
		("IntermediateLoadingScene", new[] { "IntermediateLoadingScene: IntermediateLoadingSceneScript" }, null),
		("Match3Editor", new[] { "Main Camera: Camera, tag=MainCamera", "Match3Manager: Match3Manager", "Match3Editor: Match3Editor" }, null),
	};

	public static void Register()
	{
		foreach ((string name, string[] roots, Action<GameObject> wire) in SCENES)
			StubEngine.RegisterScene(name, () => Build(roots, wire));
	}

	/// <summary>The roots are filled while inactive, then woken together, as Unity loads a scene.</summary>
	static void Build(string[] roots, Action<GameObject> wire)
	{
		List<GameObject> built = roots.Select(root => StubEngine.CreateObject(Inactive(root))).ToList();
		wire?.Invoke(built[built.Count - 1]);
		foreach (GameObject go in built)
			go.SetActive(true);
	}

	static string Inactive(string root)
	{
		int end = (root + ";").IndexOf(';');
		return root.Substring(0, end) + ", active=false" + root.Substring(end);
	}

	/// <summary>The intro's MediaPlayer reports its events to the view, as the scene's inspector set it.</summary>
	static void WireVideo(GameObject intro, Action<MediaPlayer, MediaPlayerEvent.EventType, ErrorCode> onVideoEvent)
	{
		intro.GetComponentInChildren<MediaPlayer>(true).Events.AddListener(onVideoEvent);
	}
}
