// Stand-in for UnityEngine.Mathf and UnityEngine.Random (Unity engine): real float math as Unity does it
// (Round rounds halves to even, PingPong bounces between 0 and length). Random draws from one generator with
// a fixed seed, so runs repeat; Range(int, int) excludes max.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static int Abs(int value) { return Math.Abs(value); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float PingPong(float t, float length)
		{
			float l2 = length * 2f, r = t - (float)Math.Floor(t / l2) * l2;
			return length - Math.Abs(r - length);
		}
	}

	public static class Random
	{
		static readonly System.Random rng = new System.Random(1);

		public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }
	}
}
