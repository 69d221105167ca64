/// <summary>
/// 俄服 SDK 回调消息的来源（JSON 字段 RussChannel）
/// </summary>
public enum RussChannel
{
    FB = 1,
    VK = 2,
    Fenvevia = 3,
    GooglePlay = 4,
}
