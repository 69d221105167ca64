/// <summary>
/// 爬塔对手
/// </summary>
public class ClimbingEnemyInfo
{
    public byte fightGroup;
    public int avatarId;
    public int countryId;
}
