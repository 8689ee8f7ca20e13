// Stand-in for UnityEngine.Application, Screen, SleepTimeout, SystemLanguage, NetworkReachability and ThreadPriority
// (Unity engine): paths, language and screen size from StubEngine's settings; Quit asks the host to stop.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath
		{
			get
			{
				Directory.CreateDirectory(StubEngine.PersistentDataPath);
				return StubEngine.PersistentDataPath;
			}
		}

		public static string streamingAssetsPath => StubEngine.StreamingAssetsPath;
		public static string dataPath => StubEngine.DataPath;
		public static SystemLanguage systemLanguage => StubEngine.SystemLanguage;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

		public static NetworkReachability internetReachability => NetworkReachability.NotReachable;

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			StubEngine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width => StubEngine.ScreenWidth;
		public static int height => StubEngine.ScreenHeight;
		public static bool fullScreen { get; set; } = true;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum SystemLanguage
	{
		English = 10,
		French = 14,
		German = 15,
		Italian = 21,
		Portuguese = 28,
		Russian = 30,
		Spanish = 34,
		Ukrainian = 38,
		Unknown = 42
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum ThreadPriority
	{
		Low = 0,
		Normal = 2
	}
}
