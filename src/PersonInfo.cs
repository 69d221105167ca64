/// <summary>
/// The profile of the player's Tencent account (TencentSdk).
/// </summary>
public class PersonInfo
{
    public string nickName = string.Empty;
    public string openId = string.Empty;
}
