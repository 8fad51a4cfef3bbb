// Stand-in for UnityEngine.Screen, Resolution, SleepTimeout and QualitySettings (Unity engine): a window of
// Screen.width x Screen.height pixels (1024 x 768 until the game or the host sets it), the resolutions a
// desktop player offers, and Unity's default quality levels.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool fullScreen;
		public static bool showCursor = true;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static readonly Resolution[] resolutions = { R(800, 600), R(1024, 768), R(1280, 720), R(1280, 1024), R(1366, 768), R(1920, 1080) };

		// The window is the desktop here.
		public static Resolution currentResolution { get { return R(width, height); } }

		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		static Resolution R(int w, int h) { return new Resolution { width = w, height = h }; }
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class QualitySettings
	{
		public static readonly string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int level = 3;

		public static void SetQualityLevel(int index) { level = index < 0 ? 0 : index >= names.Length ? names.Length - 1 : index; }
	}
}
