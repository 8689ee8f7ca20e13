using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// What each scene's root objects hold, as the Unity project's scenes would have them, in build order.
/// A root is a prefab-file line ("Name: Type, Type{field=value}; Child/Path: Type", stubs/README.md).
/// </summary>
public static class SceneTable
{
	public const string FIRST_SCENE = "StartGame";

	static readonly string[][] SCENES =
	{
		new[] { "StartGame", "LogoCompany: ViewLogoCompany" },
		new[] { "GameLoading", "SplashScreen: ViewSplashScreen" },
		new[] { "Intro1", "Intro1: ViewIntro1" },
		new[] { "Intro2", "Intro2: ViewIntro2" },
		new[] { "Planets", "Planets: ViewControllerPlanets" },
		new[] { "Location_01_01" },
		new[] { "Match3Scene", "Match3Manager: Match3Manager", "Match3Game: ViewMatch3Game" },
		new[] { "GameEventThreeSteps", "GameEventThreeSteps: GameEventThreeStepsManager, ViewGameEventThreeSteps" },
		new[] { "IntermediateLoadingScene", "IntermediateLoadingScene: IntermediateLoadingSceneScript" },
		new[] { "Match3Editor", "Match3Manager: Match3Manager", "Match3Editor: Match3Editor" },
	};

	public static void Register()
	{
		foreach (string[] scene in SCENES)
		{
			string[] roots = scene.Skip(1).ToArray();
			StubEngine.RegisterScene(scene[0], () => Build(roots));
		}
	}

	/// <summary>The roots are filled while inactive, then woken together, as Unity loads a scene.</summary>
	static void Build(string[] roots)
	{
		List<GameObject> built = roots.Select(root => StubEngine.CreateObject(root + ", active=false")).ToList();
		foreach (GameObject go in built)
			go.SetActive(true);
	}
}
