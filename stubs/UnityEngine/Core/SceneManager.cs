// Stand-in for UnityEngine.SceneManagement.SceneManager and Scene (Unity engine): scenes are the host's registered builders;
// a load takes effect at the end of the frame (async: progress 0.9 first, held there while allowSceneActivation is false).
using UnityEngine;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal int m_Index;

		public string name => m_Index >= 0 && m_Index < StubEngine.s_Scenes.Count ? StubEngine.s_Scenes[m_Index].name : "";
		public int buildIndex => m_Index;
	}

	public static class SceneManager
	{
		public static int sceneCountInBuildSettings => StubEngine.s_Scenes.Count;

		public static Scene GetActiveScene()
		{
			return new Scene { m_Index = StubEngine.s_ActiveScene };
		}

		public static void LoadScene(string sceneName)
		{
			Queue(StubEngine.s_Scenes.FindIndex(s => s.name == sceneName), sceneName, null);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			Queue(sceneBuildIndex, sceneBuildIndex.ToString(), null);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			AsyncOperation op = new AsyncOperation();
			Queue(StubEngine.s_Scenes.FindIndex(s => s.name == sceneName), sceneName, op);
			return op;
		}

		private static void Queue(int index, string name, AsyncOperation op)
		{
			if (index < 0 || index >= StubEngine.s_Scenes.Count)
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			else
				StubEngine.s_Loads.Add((index, op));
		}
	}
}
