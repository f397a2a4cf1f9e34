// Stand-in for UnityEngine.Mathf and UnityEngine.Random: the members src/ uses, real math.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Atan(float f) { return (float)Math.Atan(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }

		public static float Clamp01(float value)
		{
			return value < 0 ? 0 : (value > 1 ? 1 : value);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>Sets the sequence, as a test or the host may do for repeatable runs.</summary>
		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		/// <summary>Between min and max, both included.</summary>
		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}

		/// <summary>From min, included, to max, excluded; min when the range is empty.</summary>
		public static int Range(int min, int max)
		{
			return max > min ? random.Next(min, max) : min;
		}
	}
}
