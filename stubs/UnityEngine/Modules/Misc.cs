// Stand-in for UnityEngine.Gizmos, QualitySettings, LightmapSettings/LightmapData and Ping (Unity engine): settings kept, gizmos not drawn, pings answer at once.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit { get; set; }
	}

	public class LightmapData
	{
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}

	// The network is not measured: every ping is done with a time of 1 ms.
	public sealed class Ping
	{
		public Ping(string address)
		{
		}

		public bool isDone => true;
		public int time => 1;
	}
}
