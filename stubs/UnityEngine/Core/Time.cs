// Stand-in for UnityEngine.Time (Unity engine): a fixed 1/30 s step each frame, scaled by timeScale; no wall clock.
namespace UnityEngine
{
	public static class Time
	{
		private const float Step = 1f / 30f;
		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static float s_DeltaTime;

		public static float time => (float)s_Time;
		public static float deltaTime => s_DeltaTime;
		public static float unscaledTime => (float)s_UnscaledTime;
		public static float realtimeSinceStartup => (float)s_UnscaledTime;
		/// <summary>
		/// Defaults to the 1/30 s step; Unity's default fixed timestep is 0.02 s.
		/// </summary>
		public static float fixedDeltaTime { get; set; } = Step;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance()
		{
			frameCount++;
			s_DeltaTime = Step * timeScale;
			s_UnscaledTime += Step;
			s_Time += s_DeltaTime;
		}

		internal static void Reset()
		{
			s_Time = s_UnscaledTime = 0;
			s_DeltaTime = 0f;
			fixedDeltaTime = Step;
			timeScale = 1f;
			frameCount = 0;
		}
	}
}
