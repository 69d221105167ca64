/// <summary>
/// Declares delegate signatures for login, pay, logout and exit results, each with an integer
/// stateType and an error string.
/// </summary>
public class SDKListener
{
    // 登录回调
    public delegate void OnLoginFinsh(int stateType, string accountId, string token, string uid, string error);

    // 支付回调
    public delegate void OnPayFinsh(int stateType, string error);

    // 登出回调
    public delegate void OnLogoutFinsh(int stateType, string error);

    // 退出回调
    public delegate void OnExitFinsh(int stateType, string error);
}
