/// <summary>
/// 应用宝登录平台（TencentConfig.platform 的取值）
/// </summary>
public enum TencentPlatform
{
    Wechat = 1,
    Qq = 2,
}
