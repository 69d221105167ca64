// Stand-in for the Google Play OBB (APK expansion file) downloader plug-in: finds the expansion files on the device and hands the download to its Android activity.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool IsGoogleChannel;
	public static bool IsObbCompleted;
	// Client version sent when the game asks for the download url; set by the host package.
	public static string version = string.Empty;
	public static string url;
	public static int obbTotalBytes;

	public static bool RunningOnAndroid()
	{
		return Application.platform == RuntimePlatform.Android;
	}

	// This app's expansion file folder on the device; null off Android or without external storage.
	public static string GetExpansionFilePath()
	{
		if (!RunningOnAndroid())
			return null;
		AndroidJavaClass env = new AndroidJavaClass("android.os.Environment");
		if (env.CallStatic<string>("getExternalStorageState") != "mounted")
			return null;
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		return env.CallStatic<AndroidJavaObject>("getExternalStorageDirectory").Call<string>("getPath") + "/Android/obb/" + activity.Call<string>("getPackageName");
	}

	public static string GetMainOBBPath(string expansionFilePath)
	{
		return FindObb(expansionFilePath, "main");
	}

	public static string GetPatchOBBPath(string expansionFilePath)
	{
		return FindObb(expansionFilePath, "patch");
	}

	static string FindObb(string folder, string kind)
	{
		if (folder == null || !Directory.Exists(folder))
			return null;
		string[] files = Directory.GetFiles(folder, kind + ".*.obb");
		return files.Length > 0 ? files[0] : null;
	}

	// Hands the url and size to the Android download activity, which FetchOBB then starts.
	public static void SetDownloadInfo()
	{
		Activity().CallStatic("setDownloadInfo", url, obbTotalBytes, IsGoogleChannel);
	}

	public static void FetchOBB()
	{
		Activity().CallStatic("fetchOBB");
	}

	static AndroidJavaClass Activity()
	{
		return new AndroidJavaClass("com.unity3d.plugin.downloader.FetchOBBActivity");
	}
}
