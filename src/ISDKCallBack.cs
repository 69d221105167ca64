/// <summary>
/// 接收平台 SDK 发来的 JSON 结果消息的对象（SDKBase）
/// </summary>
public interface ISDKCallBack
{
    void LoginCallBack(string dataJson);
    void PayCallBack(string dataJson);
    void LogoutCallBack(string dataJson);
    void ExitCallBack(string dataJson);
}
