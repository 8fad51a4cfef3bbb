// Stand-in for UnityEngine.Debug (Unity engine): messages are printed; EngineLoop.Log can be set to catch them.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { EngineLoop.Print("[log] " + message); }
		public static void LogWarning(object message) { EngineLoop.Print("[warning] " + message); }
		public static void LogError(object message) { EngineLoop.Print("[error] " + message); }
		public static void LogException(Exception e) { EngineLoop.Print("[exception] " + e); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
