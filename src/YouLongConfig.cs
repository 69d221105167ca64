/*
 * Static switches and strings: debug/release mode, init and login flags, plus a token and uid.
 */
using UnityEngine;

public class YouLongConfig : MonoBehaviour {
    public static bool isDebug = false; //true为调试状态，false为发行状态  
    public static bool inited = false;
    public static bool logined = false;
    public static string token = string.Empty;
    public static string uid = string.Empty;
}
