/// <summary>
/// 木瓜 SDK 回调消息的来源（JSON 字段 DraviTraChannel）
/// </summary>
public enum DraviTraChannel
{
    FB = 1,
    GooglePay = 2,
}
