/// <summary>
/// 公会限制条件（Data/lianmengLimitCondition）
/// </summary>
public class GuildLimitInfo
{
    public byte limitCondition;
    public int value;
}
