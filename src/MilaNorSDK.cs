/*
 * Bridges game code to static methods of a native Android Java class for sign-in, sign-out, token
 * and id lookups, and sharing. Each action call logs the method name, creates an AndroidJavaClass,
 * invokes the static Java method with the given arguments and disposes the handle. Each getter
 * does the same but calls the generic CallStatic and returns the Java string.
 */
using UnityEngine;
public class MilaNorSDK
{
    private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.MilaNorSDK";

    public static bool IsInitFinish = false;

    // the public static method [initSDK]
    public static void initSDK()
    {
        callSdkApi("initSDK");
    }


    /// <summary>
    /// The params array is forwarded as it is, so a call with no extra arguments sends an empty
    /// array and matches a zero-argument Java method.
    /// </summary>
    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            javaClass.CallStatic(apiName, args);
        }
    }


    public static void login()
    {
        callSdkApi("Login");
    }

    public static string getAccessToken()
    {
        log("Unity3D getAccessToken calling...");
        string ret;
        using (AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            ret = javaClass.CallStatic<string>("getLoginAccessToken");
        }

        return ret;
    }
    public static string getFBUserid()
    {
        log("Unity3D getuseid calling...");
        string ret;
        using (AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            // The Java method name is spelled getfbUserid and must match the Java side exactly,
            // including case.
            ret = javaClass.CallStatic<string>("getfbUserid");
        }

        return ret;
    }
    public static void LoginOut()
    {
        callSdkApi("Logout");
    }
    public static string GetUserId()
    {
        string ret;
        using (AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            ret = javaClass.CallStatic<string>("getUserId");
        }

        return ret;
    }
    public static string GetUUID()
    {
        string ret;
        using (AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            ret = javaClass.CallStatic<string>("GetUUID");
        }

        return ret;
    }
    public static void SharePicture(byte[] b,string des)
    {
        // The picture bytes and description are sent in this order as two separate Java arguments.
        callSdkApi("SharePicture",b,des);
    }
    public static void ShareApp(string title,string dec)
    {
        callSdkApi("ShareApp", title, dec);
    }
    public static void Invite()
    {
        callSdkApi("Invite");
    }
    private static void log(string msg)
    {
        Debug.Log(msg);
    }
}
