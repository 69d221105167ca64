/// <summary>
/// 军团副本的一关
/// </summary>
public class GuildGuankaData
{
    public int id;
    //0关闭 1开启 2已领取奖励
    public byte State;
    //剩余血量百分比
    public int hp = 100;
}
