/// <summary>
/// 限时军官/战舰活动的积分排行中的一名玩家
/// </summary>
public class LimitCaptainRankPlayer
{
    public ushort rank;
    public string name;
    public int score;
}
