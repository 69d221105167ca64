/*
 * Tracks runtime permission results in a shared static dictionary keyed by permission name.
 * RequestPermissionList runs as a coroutine: it asks the Java side about each permission in turn,
 * then waits until a result is recorded. That result is either 0 from a true check, or a value
 * that OnRequestPermission reads from JSON. ChecPermissionList then reads the dictionary.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CheckPermission : MonoBehaviour {
    private const string SDK_JAVA_CLASS = "cn.gamesdk.unity3d.PermissionRequestSDK";

    /// <summary>
    /// Holds one result code per permission, where 0 counts as granted: the direct check stores 0,
    /// and ChecPermissionList accepts only 0.
    /// </summary>
    public static Dictionary<string, int> NeedPermissionList = new Dictionary<string, int>();

    private static void callSdkApi(string apiName, params object[] args) {
        log("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass sdkClass = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            sdkClass.CallStatic(apiName, args);
        }
    }
    private static bool ChecPermissionOne(string Permission) {
        log("Unity3D CheckPermission calling...");
        using (AndroidJavaClass sdkClass = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            return sdkClass.CallStatic<bool>("CheckPermission", Permission);
        }
    }
    private static void log(string msg) {
        MonoBehaviour.print(msg);
    }

    public static IEnumerator RequestPermissionList(string[] checkPermissionList) {
        // Clearing first drops results from an earlier run, so each wait below ends on a result
        // recorded during this run.
        NeedPermissionList.Clear();
        for (int i = 0; i < checkPermissionList.Length; i++) {
            log("ChecPermission=" + checkPermissionList[i]);
            if (ChecPermissionOne(checkPermissionList[i])) {
                NeedPermissionList.Add(checkPermissionList[i], 0);
            }
            // When the check returns false, this polls once a second until OnRequestPermission
            // adds the key, with no timeout.
            while (!NeedPermissionList.ContainsKey(checkPermissionList[i])) {
                yield return new WaitForSeconds(1);
            }
        }
    }

    public static bool ChecPermissionList(string[] checkPermissionList) {
        bool ret = true;
        for (int i = 0; i < checkPermissionList.Length; i++) {
            if (NeedPermissionList.ContainsKey(checkPermissionList[i])) {
                // Example: with A stored as 0 and B as any nonzero value, the result is false; an
                // empty list gives true.
                ret = ret && NeedPermissionList[checkPermissionList[i]] == 0;
            } else {
                ret = false;
            }
        }
        return ret;
    }

    public void OnRequestPermission(string jsonstr) {
        log("OnRequestPermission=" + jsonstr);
        JsonData datas = JsonMapper.ToObject(jsonstr);
        string permission = (string)datas["permission"];
        int grantResult = (int)datas["grantResult"];
        if (NeedPermissionList.ContainsKey(permission)) {
            NeedPermissionList[permission] = grantResult;
        } else {
            NeedPermissionList.Add(permission, grantResult);
        }
    }
}
