/// <summary>
/// 竞技场玩家信息
/// </summary>
public class ArenaPlayerInfo
{
    /// <summary>
    /// The regular arena looks up a rival's fleet by playerRanking, while the peak arena uses this
    /// id.
    /// </summary>
    public int playerId;
    public byte playerIcon;
    public byte playerLevel;
    public int playerRanking;
    public int playerFightPower;
    public string playerName = string.Empty;
    public string playerAllianceName = string.Empty;
}
