// Stand-in for the Unity engine (headless, no rendering): Time, moved by a fixed step per frame of the player loop (not by the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static double t, rt;
		internal static bool inFixed;
		public static float time { get { return (float)t; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : EngineHost.FrameTime * timeScale; } }
		public static float unscaledDeltaTime { get { return EngineHost.FrameTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)rt; } }
	}
}
