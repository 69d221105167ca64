/*
 * Holds shared static settings and session flags for the game service SDK; login passes floatKey,
 * appId, cpId and privateKey to Java in that order.
 */
using UnityEngine;

public static class HuaweiConfig {
    public static bool isDebug = false;
    public static bool inited;
    public static bool logined;
    public static bool obtainKeyFail = false;
    public static string username;
    public static string token = string.Empty;
    public static string floatKey = @"YOUR_FLOAT_KEY";

    /**正式环境*/
    public static string appId = "YOUR_APP_ID";
    public static string cpId = "YOUR_CP_ID";
    public static string privateKey = @"YOUR_PRIVATE_KEY";
}
