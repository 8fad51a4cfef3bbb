// Stand-in for UnityEngine.Application (Unity engine): LoadLevel swaps the scene at the end of the frame;
// the host builds each scene from its scene list (EngineLoop.SceneBuilder).
namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static bool isEditor = false;
		public static bool runInBackground;
		public static bool quitRequested { get; private set; }

		public static void LoadLevel(string name) { EngineLoop.pendingLevel = name; }
		public static void LoadLevel(int index) { LoadLevel(EngineLoop.LevelName(index)); }
		public static void Quit() { quitRequested = true; Debug.Log("[engine] Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("[engine] OpenURL " + url); }
	}
}
