/// <summary>
/// 支付分渠道（商店），登录时以 branch 字段上报
/// </summary>
public enum StoreType : byte
{
    GOOGLE_PLAY = 1,
}
