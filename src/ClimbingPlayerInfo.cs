/// <summary>
/// 爬塔排行玩家
/// </summary>
public class ClimbingPlayerInfo
{
    public int playerId;
    /// <summary>
    /// The string and object fields start as empty values, so reading them before they are assigned
    /// gives empty data rather than null.
    /// </summary>
    public string playerName = string.Empty;
    public byte playerLevel;
    public byte playerIconId;
    public int playerRanking;
    public int exploit;
    public ServerTips title = new ServerTips();
    public int clearStageNum;
    public int gotStarNum;
    public bool isSelfInfo;
}
