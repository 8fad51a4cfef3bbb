// Stand-in for UnityEngine.Debug (Unity engine): messages are printed.
namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineLoop.Print("[log] " + message); }
		public static void LogWarning(object message) { EngineLoop.Print("[warning] " + message); }
		public static void LogError(object message) { EngineLoop.Print("[error] " + message); }
		/// <summary>
		/// This draws nothing here; Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
