/*
 * Static Unity wrappers over one Java SDK class. Each public method forwards its API name and
 * arguments through callSdkApi, which invokes the static Java method of that name. Nothing is
 * returned to Unity by these calls.
 */
using UnityEngine;

public class VivoGameSdk : MonoBehaviour {
    // appId vivo调试的固定APPID
    private const string appId = "YOUR_APP_ID";

    private const string SDK_JAVA_CLASS = "com.briredor.ltjd.vivo.VivoGameSdk";

    //vivo login

    //统一接口
    static void callSdkApi(string apiName, params object[] args) {
        log("Unity3D " + apiName + " calling...");
        // A new AndroidJavaClass is created for each call and disposed by the using block. This
        // only works on an Android player, where the Java runtime exists.
        using (AndroidJavaClass javaClass = new AndroidJavaClass(SDK_JAVA_CLASS)) {
            javaClass.CallStatic(apiName, args);
        }
    }


    private static void log(string msg) {
        Debug.Log(msg);
    }

    /**
     * 登录（登录设置由java层设置）??
     */
    public static void login() {
        // 调用java的入口函数
        callSdkApi("login");
    }

    //调用java浮标显示函数
    public static void showFloatView() {
        log("Unity3D showFloatView calling...");
        callSdkApi("showFloatView");
    }

    /**
     * 充值
     */
    public static void pay(
        string orderNumber,
        string accessKey,
        string productName,
        string productDes,
        int price,
        string blance,
        string vip,
        int level,
        string party,
        string roleId,
        string roleName,
        string serverName,
        string extInfo,
        string notifyurl) {
        // Arguments are passed positionally in this order, so the Java pay method must take them
        // in the same order. Price and level are sent as int, and the rest as strings.
        callSdkApi("pay", orderNumber, accessKey, productName, productDes, price,
            blance, vip, level, party, roleId, roleName, serverName, extInfo, notifyurl);
    }

    //================================vivo =================================\\

    //正式sdk  切换账号
    public static void SwitchAccount() {
        callSdkApi("SwitchAccount");
    }

    /**
     * 角色上传
     */
    public static void submitExtendData(string id, string level, string serverId, string name, string serverName) {
        // All five values, level included, are sent to Java as strings.
        callSdkApi("submitExtendData", id, level, serverId, name, serverName);

    }

    /**
     *退出游戏（需游戏主动退出）
     **/
    public static void exit() {
        callSdkApi("exit");
    }
}
