// Stand-in for GooglePlayDownloader (Google Play OBB expansion-file downloader plug-in).
// This is not Android: there is no external storage and no expansion file, and nothing is fetched.
using System;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return false;
	}

	public static string GetExpansionFilePath()
	{
		return null;
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return null;
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return null;
	}

	public static void FetchOBB()
	{
		Console.WriteLine("[obb] fetch: not Android, nothing to download");
	}
}
