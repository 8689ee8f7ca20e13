// Stand-in for UnityEngine.Random (Unity engine): a fixed-seed generator, seeded again at each start of the player, so runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		private static System.Random m_Random = new System.Random(12345);

		internal static void Reset()
		{
			m_Random = new System.Random(12345);
		}

		public static float value => (float)m_Random.NextDouble();

		public static int Range(int min, int max) => max > min ? m_Random.Next(min, max) : min;

		public static float Range(float min, float max) => min + (max - min) * value;

		[System.Obsolete("Use Random.Range instead")]
		public static float RandomRange(float min, float max) => Range(min, max);
	}
}
