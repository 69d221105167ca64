using UnityEngine;

public class MiGameSdk : MonoBehaviour
{
    // Global variables

    // AppId
    private const string appId = "YOUR_MI_APP_ID";

    // AppKey
    private const string appKey = "YOUR_MI_APP_KEY";

    // JavaClass(Android)
    private const string SDK_JAVA_CLASS = "cn.mi.gamesdk.unity3d.MiGameSdk";

    // Functions

    /**
     * 统一调用SDK接口方法
     * @param string  apiName SDK接口方法名
     * @param string args 传递参数值
     */
    private static void callSdkApi(string apiName, params object[] args)
    {
        log("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            jc.CallStatic(apiName, args);
        }
    }
   

    /**
     * 打印日志
     * @param string msg 日志文本
     */
    private static void log(string msg)
    {
        print(msg);
    }

    

    // 初始化账号SDK
    public static void initSDK()
    {
        print("call initSDK....");
        callSdkApi("initSDK", new object[]{appId, appKey});
    }

    // 账号登录
    public static void login()
    {
        callSdkApi("login");
    }

    // 获取小米账号全局的ssoid，账号sid
    public static string getSid()
    {
        log("Unity3D getSid calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("getSid");
        }
    }

    public static string getSessionId()
    {
        log("Unity3D getSessionId calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("getSessionId");
        }
    }

    public static string getNikename()
    {
        log("Unity3D getgetNikename calling...");
        using (AndroidJavaClass jc = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            return jc.CallStatic<string>("getNikename");
        }
    }

    /**
     * 调用支付SDK接口
     * @param int money 支付金额/元
     * @param string customInfo 应用自定义信息
     * @param int balance 消费后游戏币余额，充值的话传0
     * @param int vip 当前VIP等级，没有传0
     * @param int level 游戏内等级，没有传0
     * @param string partyName 游戏公会名称，没有传null
     * @param string roleName 角色名称
     * @param string roleId 角色Id
     * @param string serverName 服务器名称
     */
    public static void pay(int money, string customInfo, int balance,
      int vip, int level, string partyName, string roleName,string roleId, string serverName)
    {
        callSdkApi("pay", new object[] { money, customInfo, balance, vip, level, partyName, roleName, roleId, serverName});
    }
}
