// Stand-in for UnityEngine.Debug (Unity engine): messages go to standard error with their level.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Write("Log", message);
		}

		public static void LogWarning(object message)
		{
			Write("Warning", message);
		}

		public static void LogError(object message)
		{
			Write("Error", message);
		}

		private static void Write(string level, object message)
		{
			Console.Error.WriteLine("[" + level + "] " + (message ?? "Null"));
		}
	}
}
