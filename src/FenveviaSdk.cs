/*
 * Wraps a second Android SDK reached through static JNI calls on one Java class. It covers start,
 * login, logout, account binding, and queries for the login token, user id and device ids.
 * UCConfig is a set of static settings and status flags. Commands return nothing, and their
 * outcomes arrive later as JSON callbacks. The getters return strings synchronously from Java.
 */
using System;
using System.CodeDom;
using UnityEngine;

public static class UCConfig {

	public static int gameid = 0;
	public static int serverid;
	public static int logLevel = 2;
    public static bool debugMode = false;
    public static int orientation = 1;
    public static bool enablePayHistory;
    public static bool inited = false;
	public static int initRetryTimes = 0;
	public static bool logined = false;
	public static bool enableLogout = true;
}

public class FenveviaSdk
{
	private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.FenveviaGameSdk";
	public static bool IsInitFinish = false;

    /// <summary>
    /// Read synchronously from the Java side. The login callback uses this value to decide whether
    /// login really succeeded.
    /// </summary>
    public static string getAccessToken()
    {
        log("Unity3D getAccessToken calling...");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("cn.gamesdk.unity3d.FenveviaGameSdk"))
		{
			return androidJavaClass.CallStatic<string>("getLoginAccessToken", new object[0]);
		}
    }

	public static void initSDK()
	{
		log("call initSDK....");
		callSdkApi("initSDK", new object[0]);
	}

	private static void callSdkApi(string apiName, params object[] args)
	{
		log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("cn.gamesdk.unity3d.FenveviaGameSdk"))
		{
			androidJavaClass.CallStatic(apiName, args);
		}
	}

	public static void login()
	{
		// The Java method names "Login" and "Logout" are capitalized, unlike initSDK, and must
		// match exactly.
		callSdkApi("Login", new object[0]);
	}

	public static void Bangding()
	{
		callSdkApi("Bangding", new object[0]);
	}

	/// <summary>
	/// Returns true for every channel except Android_RusChengYou, Android_FaceBook and Android_VK.
	/// For those three it is true only when the account's bound channel list contains 1004. Both
	/// branches apply the same test.
	/// </summary>
	public static bool CheckRussBangdingFenvevia()
	{
		if (AccountControl.Channel == ChannelType.Android_RusChengYou)
		{
			if (AccountControl.GetInstance().BdingChannel.Contains(1004))
			{
				return true;
			}
			return false;
		}
		else if (AccountControl.Channel == ChannelType.Android_FaceBook || AccountControl.Channel == ChannelType.Android_VK)
		{
			if (AccountControl.GetInstance().BdingChannel.Contains(1004))
			{
				return true;
			}
			return false;
		}
		return true;
	}

	public static void LoginOut()
	{
		callSdkApi("Logout", new object[0]);
	}

	private static void log(string msg)
	{
		Debug.Log(msg);
	}

	public static string GetUserId()
    {
        log("Unity3D UserID calling...");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("cn.gamesdk.unity3d.FenveviaGameSdk"))
		{
			return androidJavaClass.CallStatic<string>("getUserId", new object[0]);
		}
    }

	public static string GetDeviceId()
    {
        log("Unity3D GetDeviceId calling...");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("cn.gamesdk.unity3d.FenveviaGameSdk"))
		{
			return androidJavaClass.CallStatic<string>("getDeviceId", new object[0]);
		}
    }

	public static string GetDeviceIdNew()
	{
		log("Unity3D GetDeviceIDNew calling...");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("cn.gamesdk.unity3d.FenveviaGameSdk"))
		{
			return androidJavaClass.CallStatic<string>("GetDeviceIDNew", new object[0]);
		}
	}
}
