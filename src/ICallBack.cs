/// <summary>
/// Fenvonex 平台 SDK 结果回调（state 为结果码，SDKBase 从 JSON 解析后转来）
/// </summary>
public interface ICallBack
{
    void OnLoginFinsh(int state, string accountId, string token, string uid, string error);
    void OnPayFinsh(int state, string error);
    void OnLogoutFinsh(int state, string error);
    void OnExitFinsh(int state, string error);
}
