using System.Collections.Generic;

/// <summary>
/// Small helpers on arrays and lists.
/// </summary>
public static class MonoEx
{
	public static bool Contains<T>(T[] array, object value)
	{
		return System.Array.IndexOf(array, value) >= 0;
	}

	/// <summary>
	/// Fisher-Yates shuffle in place with the engine's random generator.
	/// </summary>
	public static void Shuffle<T>(this List<T> list)
	{
		for (int i = list.Count - 1; i > 0; i--)
		{
			int j = UnityEngine.Random.Range(0, i + 1);
			T value = list[i];
			list[i] = list[j];
			list[j] = value;
		}
	}
}
