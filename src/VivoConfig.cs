/*
 * Static vivo session state: the logged-in flag plus the name, openid and authtoken written by the
 * login callback.
 */
using UnityEngine;

public class VivoConfig {

    public static bool inited = true;
    public static bool logined = false;

    public static string name = string.Empty;
    public static string openid = string.Empty;
    public static string authtoken = string.Empty;
}
