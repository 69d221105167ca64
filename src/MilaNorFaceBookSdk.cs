/*
 * Wraps static methods of a native Android Java class so game code can start sign-in and sign-out,
 * read the access token, user id and UUID, and send picture shares, app shares and invites.
 * Actions go through callSdkApi, which logs the call and then invokes the named static Java
 * method. Getters open their own AndroidJavaClass and return its string result, and results of the
 * actions reach the game by other paths.
 */
using UnityEngine;

public class MilaNorFaceBookSdk
{
	private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.FBGameSdk";

	public static bool IsInitFinish = false;

	public static void initSDK()
	{
		MilaNorFaceBookSdk.callSdkApi("initSDK", new object[0]);
	}

	/// <summary>
	/// apiName must match a static method on the Java class exactly, and the using block disposes
	/// the class handle after each call, so nothing is kept between calls.
	/// </summary>
	private static void callSdkApi(string apiName, params object[] args)
	{
		MilaNorFaceBookSdk.log("Unity3D " + apiName + " calling...");
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("cn.gamesdk.unity3d.FBGameSdk"))
		{
			androidJavaClass.CallStatic(apiName, args);
		}
	}

	public static void login()
	{
		MilaNorFaceBookSdk.callSdkApi("Login", new object[0]);
	}

	public static string getAccessToken()
	{
		MilaNorFaceBookSdk.log("Unity3D getAccessToken calling...");
		string result;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("cn.gamesdk.unity3d.FBGameSdk"))
		{
			result = androidJavaClass.CallStatic<string>("getLoginAccessToken", new object[0]);
		}
		return result;
	}
	public static string getFBUserid()
	{
		string result = string.Empty;

		return result;
	}

	public static void LoginOut()
	{
		MilaNorFaceBookSdk.callSdkApi("Logout", new object[0]);
	}

	public static string GetUserId()
	{
		string result;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("cn.gamesdk.unity3d.FBGameSdk"))
		{
			result = androidJavaClass.CallStatic<string>("getUserId", new object[0]);
		}
		return result;
	}

	public static string GetUUID()
	{
		string result;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("cn.gamesdk.unity3d.FBGameSdk"))
		{
			result = androidJavaClass.CallStatic<string>("GetUUID", new object[0]);
		}
		return result;
	}

	public static void SharePicture(byte[] b, string des)
	{
		// The byte array and description are passed in that order as the two arguments of the Java
		// method.
		MilaNorFaceBookSdk.callSdkApi("SharePicture", new object[]
			{
				b,
				des
			});
	}

	public static void ShareApp(string title, string dec)
	{
		MilaNorFaceBookSdk.callSdkApi("ShareApp", new object[]
			{
				title,
				dec
			});
	}

	public static void Invite()
	{
		MilaNorFaceBookSdk.callSdkApi("Invite", new object[0]);
	}

	private static void log(string msg)
	{
		Debug.Log(msg);
	}
}
