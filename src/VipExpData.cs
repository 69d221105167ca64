//vip红利
public class VipExpData
{
    /// <summary>
    /// 角色当天领取红利所得VIP经验
    /// </summary>
    public ushort dayExp;
    /// <summary>
    /// 角色已累计的红利值
    /// </summary>
    public int currentReciveExp;
    /// <summary>
    /// 角色当前VIP等级最大红利值（红利累计上限）
    /// </summary>
    public int maxReciveExp;
    /// <summary>
    /// 角色当前VIP等级
    /// </summary>
    public byte currentVip;
    /// <summary>
    /// 红利领取标记
    /// </summary>
    public byte claimSign;

    public bool IsClaimEnable
    {
        get
        {
            return claimSign != 0 ? true : false;
        }
    }
}
