//vip红利
public class VipRewardInfo
{
    /// <summary>
    /// 奖励图标
    /// </summary>
    public string icon = "z_vip";
}
