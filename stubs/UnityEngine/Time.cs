// Stand-in for UnityEngine.Time (Unity engine): game time, advanced by EngineLoop by a fixed step a frame,
// so that runs repeat.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
