/*
 * Holds the integer result codes for init, login, pay and exit; success is 1 for init and pay but
 * 0 for login.
 */
using UnityEngine;
public  class YouLongStatusCode : MonoBehaviour {
    //优龙code
    /// <summary>
    /// 初始化成功
    /// </summary>
    public const int INIT_SUCCESS = 1;
    public const int INIT_FAIL = 0;

    //登陆成功
    public const int LOGIN_SUCESS = 0;
    public const int LOGIN_FAIL = 1;

    //支付成功
    public const int PAY_SUCESS = 1;

    //玩家返回游戏
    public const int KEY_OUT_GAME = 0;
}
