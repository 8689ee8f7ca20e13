// Stand-in for UnityEngine.Mathf (Unity engine): float math helpers.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = MathF.PI;
		public const float Rad2Deg = 180f / MathF.PI;
		public const float Deg2Rad = MathF.PI / 180f;

		public static float Abs(float f) => MathF.Abs(f);
		public static int Abs(int v) => Math.Abs(v);
		public static float Atan(float f) => MathF.Atan(f);
		public static float Tan(float f) => MathF.Tan(f);
		public static float Sqrt(float f) => MathF.Sqrt(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Sign(float f) => f >= 0f ? 1f : -1f;
		public static float Round(float f) => MathF.Round(f);
		public static int RoundToInt(float f) => (int)MathF.Round(f);

		public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static float Clamp01(float value) => Clamp(value, 0f, 1f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float InverseLerp(float a, float b, float value) => a != b ? Clamp01((value - a) / (b - a)) : 0f;
	}
}
