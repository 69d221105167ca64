/// <summary>
/// 木瓜渠道上次的登录方式（存于 PlayerPrefs "DraviTraLoginType"）
/// </summary>
public enum DraviTraLoginType
{
    Visitor = 0,
    Privalor = 1,
    Facebook = 2,
}
