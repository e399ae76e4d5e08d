// Stand-in for the Unity engine (headless, no rendering): Random, a seedable random number source.
using System;

namespace UnityEngine
{
	public static class Random
	{
		static int s = Environment.TickCount;
		static System.Random rng = new System.Random(s);
		public static void InitState(int seed) { s = seed; rng = new System.Random(seed); }
		[Obsolete("Use InitState")]
		public static int seed { get => s; set => InitState(value); }
		// float: max inclusive; int: max exclusive (min when max <= min).
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		[Obsolete("Use Range")]
		public static float RandomRange(float min, float max) => Range(min, max);
		[Obsolete("Use Range")]
		public static int RandomRange(int min, int max) => Range(min, max);
	}
}
